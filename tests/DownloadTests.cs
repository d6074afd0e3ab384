/*
 * Drives the update form against a local update server to check what the download button reports
 * and how a failed status report ends. Each test writes its licence database through Ui.Databases,
 * then runs the form with Ui.Run. Ui.Run is handed the dialog answer and a sequence of steps that
 * act on the live form, each returning true when its wait is over, and it hands back the message
 * box texts it collected. The server is built fresh for each test and stays stopped until a test
 * starts it.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using UpdateServer;
using Xunit;

public class DownloadTests : IDisposable
{
    // The port of tests/App.config's Internet_Check_URL and of the API root that Ui.Databases writes.
    readonly Server server;

    public DownloadTests()
    {
        // A new temp folder for each test instance keeps tests from seeing each other's files, and
        // the update file sits in a subfolder named after the licence.
        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(folder, Ui.Licence));
        File.WriteAllText(Path.Combine(folder, Ui.Licence, "2026-12.lstuf"), Ui.UpdateFile("2026-12", "2026-12-01"));
        server = new Server(18765, folder);
    }

    public void Dispose()
    {
        server.Stop();
    }

    [Fact]
    public void GetNewUpdate_AnswersNoConnection_Unpaid_OrTheServersMessage()
    {
        Ui.Databases(Ui.Licence);
        // Before Start nothing listens on the port, so the connection check fails.
        Assert.Equal(new[] { "Internet not access" }, GetNewUpdate());
        server.Start();
        Assert.Equal(new[] { "please paid file then install...!!!" }, GetNewUpdate());
        Ui.Databases("LIC-0002");
        Assert.Equal(new[] { "No update file for licence LIC-0002." }, GetNewUpdate());
    }

    [Fact]
    public void GetNewUpdate_OffersAPaidFile_RefusesItAtTheLicenceCheck_AndReportsItsInstall()
    {
        Ui.Databases(Ui.Licence);
        server.Start();
        server.MarkPaid("1");
        // DialogResult.Yes accepts the offered file, so the form goes on to its licence check.
        // That check's refusal is the second box the next step waits for.
        var boxes = Ui.Run(DialogResult.Yes, null,
            form => { Ui.Get<Button>(form, "Button_Download").PerformClick(); return true; },
            form => Ui.Boxes.Count == 2,
            // Behind the licence check: what Install_Update_File starts for a file that passes it.
            form => { new Thread(() => Ui.Call(form, "Task_Install_Update_File", "2026-12", new[] { "2026-12-01" })).Start(); return true; },
            form =>
            {
                if (Ui.Get<RichTextBox>(form, "richTextBox1").Text != "Installed -> 2026-12.lstuf\n") return false;
                Assert.Contains(Ui.All(form).OfType<Label>(), label => label.Text == "Installed update File Seccessfully...!!!");
                return true;
            });
        Assert.Equal(new[] { "2026-12.lstuf\nFile Install -> Yes", "Please set config File then install update file." }, boxes);
        // The install reported its status for file id 1, and the server no longer offers that file
        // for this licence.
        Assert.Equal("Installed", server.StatusOf("1"));
        Assert.Equal(new[] { "No update file for licence " + Ui.Licence + "." }, GetNewUpdate());
    }

    [Fact]
    public void AStatusReportThatFails_ShowsItsError_AndEndsTheWait()
    {
        Ui.Databases(Ui.Licence);
        // The server is not started, so the status post is refused.
        var boxes = Ui.Run(DialogResult.OK, null,
            form => { Ui.Call(form, "UPD_File_Status", "Installed", "1"); return true; },
            form => !Ui.Get<Panel>(form, "Panel_Progress").Visible && !Ui.Get<System.Windows.Forms.Timer>(form, "timer_Status_UPD").Enabled);
        // The failure must also hide the progress panel and stop the status timer, or the second
        // step would never return true.
        Assert.Single(boxes, box => box.StartsWith("Error->Ex : "));
    }

    static System.Collections.Generic.List<string> GetNewUpdate()
    {
        // The run ends as soon as the download click has produced exactly one box.
        return Ui.Run(DialogResult.OK, null,
            form => { Ui.Get<Button>(form, "Button_Download").PerformClick(); return true; },
            form => Ui.Boxes.Count == 1);
    }
}
