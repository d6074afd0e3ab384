using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Finisar.SQLite;
using RalbeFen;
using RalbeFen.Classes;

// The tests share the current directory, the form's static connections and the stand-in's port.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs Form_Update in a message loop of its own, as Program.Main does, on databases that a test makes.
/// </summary>
static class Ui
{
    public const string Licence = "LIC-0001";
    public const string StoredProcessorId = "BFEBFBFF000906EA";
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
    static readonly bradavan lstdb = new bradavan();

    /// <summary>
    /// Copies the shipped databases into a new current directory, where the form's connections look,
    /// adds the licence row that activation writes and points the link table's API root at the
    /// update server stand-in on this machine.
    /// </summary>
    public static void Databases(string licence)
    {
        Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        foreach (string db in new[] { dbHelper.db_setting, dbHelper.db_data, dbHelper.db_link })
        {
            File.Copy(Path.Combine(Application.StartupPath, db), db);
        }
        Sql(dbHelper.db_setting, lstdb.Insert_Query(lstdb.Tab_App_Config, new[] { lstdb.Col_LicenseNo, lstdb.Col_ProcessorId }, new[] { licence, StoredProcessorId }, dbHelper.Encript_Decript_Val));
        Sql(dbHelper.db_data, lstdb.Insert_Query(lstdb.Tab_Data_Config, new[] { lstdb.Col_Data_LicenseNo }, new[] { licence }, dbHelper.Encript_Decript_Val));
        Sql(dbHelper.db_link, "DELETE FROM " + Function.Encript(lstdb.Tab_link, dbHelper.Encript_Decript_Val, "Ui") + ";"
            + lstdb.Insert_Query(lstdb.Tab_link, new[] { lstdb.Col_WebLink, lstdb.Col_API_ROOT }, new[] { "https://updates.example/", "http://127.0.0.1:18765/client-api/" }, dbHelper.Encript_Decript_Val));
    }

    static void Sql(string db, string sql)
    {
        var connection = new SQLiteConnection("Data Source=" + db + ";Version=3;New=False;");
        connection.Open();
        new SQLiteCommand(sql, connection).ExecuteNonQuery();
        connection.Close();
    }

    /// <summary>
    /// The month and date of each row of the data table in the current directory, decrypted.
    /// </summary>
    public static List<string> DataRows()
    {
        var connection = new SQLiteConnection("Data Source=" + dbHelper.db_data + ";Version=3;New=False;");
        connection.Open();
        SQLiteDataReader reader = new SQLiteCommand(lstdb.Select_Query(lstdb.Tab_data, new[] { lstdb.Col_dMonth, lstdb.Col_dDate }, dbHelper.Encript_Decript_Val), connection).ExecuteReader();
        var rows = new List<string>();
        while (reader.Read())
        {
            rows.Add(Function.Decript(reader[0].ToString(), dbHelper.Encript_Decript_Val, "Ui") + " " + Function.Decript(reader[1].ToString(), dbHelper.Encript_Decript_Val, "Ui"));
        }
        reader.Close();
        connection.Close();
        return rows;
    }

    /// <summary>
    /// An update file's text, encrypted with the program's key as the vendor ships it.
    /// </summary>
    public static string UpdateFile(string month, string dates)
    {
        return Function.Encript("app.root->prid=" + StoredProcessorId + ",BFEBFBFF000A0671;hdrid=7;\nready\ndbdate=" + month + "->" + dates + ";root.end", dbHelper.Encript_Decript_Val, "Ui");
    }

    public static T Get<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, Members).GetValue(target);
    }

    public static void Set(object target, string name, object value)
    {
        target.GetType().GetField(name, Members).SetValue(target, value);
    }

    public static object Call(object target, string name, params object[] args)
    {
        return target.GetType().GetMethod(name, Members).Invoke(target, args);
    }

    // Under Mono a form closed during Load stays listed, so only dialogs are looked at.
    static List<Form> Dialogs()
    {
        return Application.OpenForms.Cast<Form>().Where(open => !(open is Form_Update)).ToList();
    }

    public static IEnumerable<Control> All(Control parent)
    {
        return parent.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));
    }

    /// <summary>
    /// Runs taken in turn by one thread, as the program has one: under Mono, async continuations of
    /// a later thread's forms are posted to the first thread that ran a form.
    /// </summary>
    static readonly BlockingCollection<Action> Runs = StartUiThread();

    static BlockingCollection<Action> StartUiThread()
    {
        var runs = new BlockingCollection<Action>();
        var thread = new Thread(() => { foreach (Action run in runs.GetConsumingEnumerable()) run(); }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        return runs;
    }

    /// <summary>
    /// The texts of the message boxes of the run under way, in order.
    /// </summary>
    public static List<string> Boxes;

    /// <summary>
    /// Runs a new form until each step, one a tick, has returned true, then closes it. Every message
    /// box is answered with its button named by answer, else its first, and its text is returned in
    /// order. A file dialog gets the file pick typed in and is opened.
    /// </summary>
    public static List<string> Run(DialogResult answer, string pick, params Func<Form_Update, bool>[] steps)
    {
        var boxes = Boxes = new List<string>();
        Exception error = null;
        Action run = () =>
        {
            var form = new Form_Update();
            // Under Mono a timer does not tick again inside a dialog that its own tick opened, so
            // dialogs have a timer of their own.
            var dialogTimer = new System.Windows.Forms.Timer { Interval = 50 };
            var stepTimer = new System.Windows.Forms.Timer { Interval = 50 };
            int step = 0;
            int calm = 0;
            DateTime deadline = DateTime.Now.AddSeconds(30);
            Action<Exception> fail = ex =>
            {
                error = ex is TargetInvocationException ? ex.InnerException : ex;
                stepTimer.Stop();
                form.Close();
            };
            dialogTimer.Tick += (sender, e) =>
            {
                try
                {
                    List<Form> dialogs = Dialogs();
                    calm = dialogs.Count == 0 ? calm + 1 : 0;
                    foreach (Form dialog in dialogs)
                    {
                        if (dialog.GetType().Name == "MessageBoxForm")
                        {
                            boxes.Add(Get<string>(dialog, "msgbox_text"));
                            Button[] buttons = Get<Button[]>(dialog, "buttons").Where(button => button != null).ToArray();
                            (buttons.FirstOrDefault(button => button.Text.Replace("&", "") == answer.ToString()) ?? buttons[0]).PerformClick();
                        }
                        else
                        {
                            All(dialog).OfType<ComboBox>().First(box => box.DropDownStyle == ComboBoxStyle.DropDown).Text = pick;
                            All(dialog).OfType<Button>().First(button => button.Text.Replace("&", "") == "Open").PerformClick();
                        }
                    }
                }
                catch (Exception ex)
                {
                    fail(ex);
                }
            };
            stepTimer.Tick += (sender, e) =>
            {
                // A step waits for two dialog ticks in a row without dialogs: in the pass of timers
                // that closed the last one, its loop, not the form's, is still running.
                if (calm < 2) return;
                stepTimer.Stop();
                try
                {
                    if (DateTime.Now > deadline) throw new TimeoutException("step " + step + " did not end");
                    if (steps[step](form) && ++step == steps.Length)
                    {
                        form.Close();
                        return;
                    }
                    stepTimer.Start();
                }
                catch (Exception ex)
                {
                    fail(ex);
                }
            };
            // The dialog timer ticks on until the loop has ended: under Mono the loop can miss the
            // closing form's last event while no timer wakes it.
            dialogTimer.Start();
            stepTimer.Start();
            Application.Run(form);
            dialogTimer.Dispose();
            stepTimer.Dispose();
        };
        var done = new ManualResetEventSlim();
        Runs.Add(() =>
        {
            try { run(); }
            catch (Exception ex) { error = ex; }
            done.Set();
        });
        // A form whose loop never ends fails its test instead of holding up the others for ever.
        if (!done.Wait(TimeSpan.FromSeconds(60))) throw new TimeoutException("the form's loop did not end");
        if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        return boxes;
    }
}
