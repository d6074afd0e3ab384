/*
 * Starts the update form, with its databases in place or with one missing, and checks what it
 * shows, what its two links do and that Exit closes it. A run ends when its last step returns true
 * or when the form closes. The tests that must see the form close on its own use a step that never
 * returns true.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using RalbeFen.Classes;
using Xunit;

public class StartTests
{
    [Fact]
    public void Start_ShowsLicenceWebLinkAndYear()
    {
        Ui.Databases(Ui.Licence);
        var boxes = Ui.Run(DialogResult.OK, null, form =>
        {
            Assert.Equal(Ui.Licence, Ui.Get<LinkLabel>(form, "Link_License_No").Text);
            Assert.Equal("https://updates.example/", Ui.Get<LinkLabel>(form, "Link_Web_URl").Text);
            Assert.Equal("Do you want BraveRix " + DateTime.Now.Year + " contains the following new fatures", Ui.Get<Label>(form, "label3").Text);
            return true;
        });
        Assert.Empty(boxes);
    }

    [Theory]
    [InlineData(dbHelper.db_setting, "101")]
    [InlineData(dbHelper.db_data, "102")]
    [InlineData(dbHelper.db_link, "103")]
    public void Start_WithoutADatabase_NamesItsCodeAndCloses(string db, string code)
    {
        Ui.Databases(Ui.Licence);
        // The database shipped beside the program is moved aside and moved back in finally, so
        // later tests still find it.
        string shipped = Path.Combine(Application.StartupPath, db);
        File.Move(shipped, shipped + ".away");
        try
        {
            // No step ends: only the form's own Close ends the run before the deadline.
            var boxes = Ui.Run(DialogResult.OK, null, form => false);
            // Each missing database gives its own code in the single box shown before the form
            // closes.
            Assert.Equal(new[] { "missing configuration file " + code + " \n" }, boxes);
        }
        finally
        {
            File.Move(shipped + ".away", shipped);
        }
    }

    [Fact]
    public void LicenceLink_CopiesTheLicenceNumber()
    {
        Ui.Databases(Ui.Licence);
        // Clearing first means only the link's click can put the licence number on the clipboard.
        Clipboard.Clear();
        Ui.Run(DialogResult.OK, null, form =>
        {
            Click(Ui.Get<LinkLabel>(form, "Link_License_No"));
            Assert.Equal(Ui.Licence, Clipboard.GetText());
            return true;
        });
    }

    [Fact]
    public void WebLink_HandsTheUrlToTheDesktopsHandler()
    {
        Ui.Databases(Ui.Licence);
        // A handler of this test's own stands first on PATH and writes down what it is handed.
        string bin = Directory.CreateDirectory("bin").FullName, opened = Path.GetFullPath("opened");
        // The script writes its first argument to the file, and echo adds the trailing newline
        // that the wait expects.
        File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + opened + "\n");
        Process.Start("chmod", "+x " + Path.Combine(bin, "xdg-open")).WaitForExit();
        string path = Environment.GetEnvironmentVariable("PATH");
        // With bin first on PATH, a lookup of xdg-open finds this script before any other.
        Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
        try
        {
            Ui.Run(DialogResult.OK, null,
                form => { Click(Ui.Get<LinkLabel>(form, "Link_Web_URl")); return true; },
                form => File.Exists(opened) && File.ReadAllText(opened) == "https://updates.example/\n");
        }
        finally
        {
            // The old PATH is restored even if the wait fails.
            Environment.SetEnvironmentVariable("PATH", path);
        }
    }

    [Fact]
    public void Exit_EndsTheProgram()
    {
        Ui.Databases(Ui.Licence);
        Form closed = null;
        // The step never ends, so only Exit ends the message loop before the deadline.
        Ui.Run(DialogResult.OK, null, form => { if (closed == null) Ui.Get<Button>(form, "Button_Exit").PerformClick(); closed = form; return false; });
        Assert.False(closed.Visible);
    }

    static void Click(LinkLabel link)
    {
        // LinkLabel has no PerformClick, so Ui.Call invokes its protected OnLinkClicked with the
        // first link, which raises LinkClicked as a mouse click would.
        Ui.Call(link, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(link.Links[0]));
    }
}
