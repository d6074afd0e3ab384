/*
 * Checks how the form reads update files from the open dialog and installs their dates into the
 * data database. Browse hands a file path to the dialog and clicks Browse. Install sets the form's
 * fields and starts the install task on its own thread, so the run can keep polling the form while
 * the install works. DataRows shows what was written, one row per month and date.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RalbeFen;
using RalbeFen.Classes;
using Xunit;

public class InstallTests
{
    [Fact]
    public void Browse_RefusesAWellFormedFileAtTheLicenceCheck_AndAMalformedOne()
    {
        Ui.Databases(Ui.Licence);
        File.WriteAllText("update.lstuf", Ui.UpdateFile("2026-12", "2026-12-01,2026-12-15"));
        // This file is encrypted the same way as the update file but has no ready line; the next
        // file has one but is not encrypted.
        File.WriteAllText("no-ready.lstuf", Function.Encript("app.root->prid=" + Ui.StoredProcessorId + ";hdrid=7;dbdate=2026-12->2026-12-01;root.end", dbHelper.Encript_Decript_Val, "test"));
        File.WriteAllText("plain.lstuf", "app.root->prid=" + Ui.StoredProcessorId + ";hdrid=7;\nready\ndbdate=2026-12->2026-12-01;root.end");

        Assert.Equal(new[] { "Please set config File then install update file." }, Browse("update.lstuf"));
        Assert.StartsWith("OpenFileDialog()", Browse("no-ready.lstuf").Single());
        Assert.Contains("Button_Browse_Click", Browse("plain.lstuf").Single());
        // None of the three files gets a date written.
        Assert.Empty(Ui.DataRows());
    }

    static List<string> Browse(string file)
    {
        return Ui.Run(DialogResult.OK, Path.GetFullPath(file), form => { Ui.Get<Button>(form, "Button_Browse").PerformClick(); return true; });
    }

    [Fact]
    public void Install_WritesEachDateOnce_ThenRefusesTheMonth()
    {
        Ui.Databases(Ui.Licence);
        var percents = new List<string>();
        bool refused = false;
        Ui.Run(DialogResult.OK, null,
            form => Install(form, "2026-12-01", "2026-12-08", "2026-12-15"),
            form =>
            {
                percents.Add(Ui.Get<Label>(form, "label_percennt").Text);
                // This step ends once the first install has logged its line, and the labels read
                // on each pass record its progress along the way.
                return Installed(form) == 1;
            },
            form =>
            {
                Assert.Contains(Ui.All(form).OfType<Label>(), label => label.Text == "Installed update File Seccessfully...!!!");
                // Check_File is expected to return true for a month that is already installed.
                refused = (bool)Ui.Call(form, "Check_File", "2026-12");
                return true;
            },
            form => Install(form, "2026-12-15", "2026-12-22"),
            form => Installed(form) == 2);
        // With three dates, the label passes 33% after one date and 66% after two.
        Assert.Contains("Installation 33%", percents);
        Assert.Contains("Installation 66%", percents);
        Assert.True(refused);
        // The second install repeats one date, yet each date appears once, in order.
        Assert.Equal(new[] { "2026-12 2026-12-01", "2026-12 2026-12-08", "2026-12 2026-12-15", "2026-12 2026-12-22" }, Ui.DataRows());
    }

    /// <summary>
    /// What Button_Browse_Click starts for a file that passes the licence check.
    /// </summary>
    static bool Install(Form_Update form, params string[] dates)
    {
        Ui.Set(form, "isOnline", false);
        Ui.Set(form, "Install_File", "update.lstuf");
        new Thread(() => Ui.Call(form, "Task_Install_Update_File", "2026-12", dates)).Start();
        return true;
    }

    static int Installed(Form_Update form)
    {
        // Each finished install logs exactly one such line, so the count tells how many installs
        // have ended.
        return Ui.Get<RichTextBox>(form, "richTextBox1").Lines.Count(line => line == "Installed -> update.lstuf");
    }
}
