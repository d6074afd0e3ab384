/*
 * A form that installs update files, either picked from disk with Browse or fetched from the
 * update server with Get New Update, after reading the license key, processor id, web link and API
 * root from three encrypted SQLite files on Load. Both paths decrypt the file, pull a processor-id
 * list, a month and a list of dates out of its header, and check the machine and license before
 * installing. A worker thread writes each date into the data table and reports progress to the UI
 * through BeginInvoke. For a download, the end of installation posts an "Installed" status from a
 * second thread, and timer_Status_UPD polls the shared flags iscomplate and isfailed to close the
 * progress panel. T_Sec and T_Min are shared by both timers and reset when either job finishes.
 */
using DevComponents.DotNetBar;
using Finisar.SQLite;
using RalbeFen.Classes;
using Newtonsoft.Json.Linq;
using System;
using System.Threading;
using System.Windows.Forms;
using static RalbeFen.Classes.dbHelper;

namespace RalbeFen
{
    public partial class Form_Update : Form
    {
        /// <summary>
        /// Supplies the table and column names and the Select_Query and Insert_Query builders used
        /// for every database read and write here.
        /// </summary>
        private bradavan lstdb = new bradavan();
        /// <summary>
        /// licensekey comes from the settings database and data_licensekey from the data database.
        /// An update file is accepted only when the two are equal.
        /// </summary>
        private string licensekey = "", data_licensekey="";
        /// <summary>
        /// The processor id stored in the settings database, compared with SystemProcessorId before
        /// any update file is accepted.
        /// </summary>
        private string Config_ProcessorId = "";
        /// <summary>
        /// Read once, when the form object is constructed, from Function.GetProcessorId. It must
        /// equal Config_ProcessorId and also appear in the update file's processor-id list.
        /// </summary>
        private string SystemProcessorId = Function.GetProcessorId();
        /// <summary>
        /// Read from the link database. It is shown in Link_Web_URl and opened when that link is
        /// clicked.
        /// </summary>
        private string weburl = "";
        /// <summary>
        /// When true, Button_Download_Click probes the network before calling the server. When
        /// false, it goes straight to GetUpdateFiles.
        /// </summary>
        private bool CheckInternetStatus = true;
        /// <summary>
        /// Prefix for both server endpoints. The endpoint paths are appended directly, so the
        /// stored value must end with its own separator.
        /// </summary>
        private string API_ROOT = "";
        /// <summary>
        /// Folder of the last file chosen in Browse, reused as the dialog's starting folder.
        /// </summary>
        private string Temp_Path = "";
        /// <summary>
        /// File name written into the richTextBox1 log when an install or status post succeeds.
        /// </summary>
        private string Install_File = "";
        /// <summary>
        /// Chooses how installation ends. When true (download path), the status is posted to the
        /// server. When false (Browse path), success is shown locally at once.
        /// </summary>
        private bool isOnline = true;

        ///############### Timer Values ##################
        private int T_Sec = 0;
        /// <summary>
        /// T_Sec and T_Min drive the elapsed-time label for both timers and are reset to zero when
        /// either job finishes.
        /// </summary>
        private int T_Min = 0;
        private string Payment_Method = "";
        /// <summary>
        /// Server id of the downloaded file, sent back with the "Installed" status.
        /// </summary>
        private string File_ID = "";
        /// <summary>
        /// Remembers which status was posted, so Prog_UPD_File_Status can choose between the
        /// "Installed" and "Downloaded" messages.
        /// </summary>
        private string File_Status = "";
        ///############### Timer Values ##################

        int data_len = 0, prg_val=0;
        /// <summary>
        /// Set by the worker when the status post succeeds. It is read on the UI thread by
        /// Prog_UPD_File_Status; Task_Install_Update_File also clears it.
        /// </summary>
        Boolean iscomplate=false;
        // Set when the status request has ended without success, which ends the wait as well.
        Boolean isfailed=false;

        /////////////////////////////////////////////
        public Form_Update()
        {
            InitializeComponent();
            // The three "|" labels are placeholders. label3 is reused for the headline, while
            // label1 and label2 stay hidden.
            label1.Visible = false;
            label2.Visible = false;
        }

        /// <summary>
        /// Called from Form_Update_Load. It loads the configuration, then fills the license link,
        /// the web link and the headline.
        /// </summary>
        private void Startup()
        {
            try
            {
                // Must run first: licensekey and weburl stay empty until Get_Config has read them.
                Get_Config();
                Link_License_No.Text = licensekey;
                Link_Web_URl.Text = weburl;
                string YearName = DateTime.Now.Year.ToString();
                // The headline includes the current calendar year, taken from the local clock each
                // time the form loads.
                label3.Text = "Do you want BraveRix " + YearName + " contains the following new fatures";
            }
            catch (Exception ex)
            {
                MessageBox.Show("Startup :\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Checks that the three database files exist under the startup folder, then opens the
        /// connections and loads the values from each file.
        /// </summary>
        private void Get_Config()
        {
            try
            {
                bool status = true;
                string Mess = "";
                string db_Config = Application.StartupPath + "\\" + dbHelper.db_setting;
                // All three checks run before any decision, so one message lists every missing
                // file together with its number (101, 102 or 103).
                if (!System.IO.File.Exists(db_Config))
                {
                    status = false;
                    Mess = Mess + "missing configuration file 101 \n";
                }
                string db_data = Application.StartupPath + "\\" + dbHelper.db_data;
                if (!System.IO.File.Exists(db_data))
                {
                    status = false;
                    Mess = Mess + "missing configuration file 102 \n";
                }
                string db_link = Application.StartupPath + "\\" + dbHelper.db_link;
                if (!System.IO.File.Exists(db_link))
                {
                    status = false;
                    Mess = Mess + "missing configuration file 103 \n";
                }
                // If any file is missing, no connection is created and the form closes after the
                // message.
                if (!status)
                {
                    MessageBox.Show(Mess, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Close();
                }
                else
                {
                    // The three connection objects are the shared static fields brought in from
                    // dbHelper. Each reader method opens its connection and closes it again.
                    conn_setting = new SQLiteConnection("Data Source=" + dbHelper.db_setting + ";Version=3;New=False;Compress=True;");
                    conn_data = new SQLiteConnection("Data Source=" + dbHelper.db_data + ";Version=3;New=False;Compress=True;");
                    conn_link = new SQLiteConnection("Data Source=" + dbHelper.db_link + ";Version=3;New=False;Compress=True;");
                    Get_Config_Data();
                    Get_data_Data();
                    Get_link();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Reads the license key and stored processor id from the settings table, decrypting each
        /// value with Encript_Decript_Val.
        /// </summary>
        private void Get_Config_Data()
        {
            try
            {
                conn_setting.Open();
                string[] field = { lstdb.Col_LicenseNo, lstdb.Col_ProcessorId };
                // Select_Query receives the key as well, so the stored table and column names are
                // in encrypted form.
                string QueryGetConfigData = lstdb.Select_Query(lstdb.Tab_App_Config, field, dbHelper.Encript_Decript_Val);
                SQLiteCommand CMDGetConfigData = new SQLiteCommand(QueryGetConfigData, conn_setting);
                SQLiteDataReader dRConfigData = CMDGetConfigData.ExecuteReader();
                // Only the first row is used; the break leaves the loop after it. With no rows,
                // both fields keep their empty defaults.
                while (dRConfigData.Read())
                {
                    licensekey = Function.Decript(dRConfigData[0].ToString(), Encript_Decript_Val, "Get_Config_Data");
                    Config_ProcessorId = Function.Decript(dRConfigData[1].ToString(), Encript_Decript_Val, "Get_Config_Data");
                    break;
                }
                dRConfigData.Close();
                dRConfigData.Dispose();
                conn_setting.Close();
            }
            catch (Exception ex)
            {
                conn_setting.Close();
                MessageBox.Show("GD->101 :\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Reads the license number kept in the data database into data_licensekey, for comparison
        /// with licensekey.
        /// </summary>
        private void Get_data_Data()
        {
            try
            {
                string crtdate = DateTime.Now.ToString();
                string[] field = { lstdb.Col_Data_LicenseNo };
                string Query = lstdb.Select_Query(lstdb.Tab_Data_Config, field, dbHelper.Encript_Decript_Val);
                conn_data.Open();
                SQLiteCommand Cmd = conn_data.CreateCommand();
                Cmd.CommandText = Query;
                SQLiteDataReader dr = Cmd.ExecuteReader();
                // Only the first row counts. If the table is empty, data_licensekey keeps its
                // previous value.
                if (dr.Read())
                {
                    data_licensekey = Function.Decript(dr[0].ToString(), Encript_Decript_Val, "Get_data_Data");
                    dr.Close();
                    dr.Dispose();
                    conn_data.Close();
                }
                else
                {
                    dr.Close();
                    dr.Dispose();
                    conn_data.Close();
                }
            }
            catch (Exception ex)
            {
                conn_data.Close();
                MessageBox.Show("GD-> 102 :\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Reads the web link and API root from the first row of the link table.
        /// </summary>
        private void Get_link()
        {
            try
            {
                // Column order fixes the reader indexes: index 0 is the web link and index 1 is
                // the API root.
                string[] field = { lstdb.Col_WebLink, lstdb.Col_API_ROOT };
                string Query = lstdb.Select_Query(lstdb.Tab_link, field, dbHelper.Encript_Decript_Val);
                string crtdate = DateTime.Now.ToString();
                conn_link.Open();
                SQLiteCommand Cmd = conn_link.CreateCommand();
                Cmd.CommandText = Query;
                SQLiteDataReader dr = Cmd.ExecuteReader();
                if(dr.Read())
                {
                    weburl = Function.Decript(dr[0].ToString(), Encript_Decript_Val, "Get_link");
                    API_ROOT = Function.Decript(dr[1].ToString(), Encript_Decript_Val, "Get_link");
                    dr.Close();
                    dr.Dispose();
                    conn_link.Close();
                }
                else
                {
                    dr.Close();
                    dr.Dispose();
                    conn_link.Close();
                }

            }
            catch (Exception ex)
            {
                conn_link.Close();
                MessageBox.Show("GD->102 :\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Probes connectivity by opening a stream to the URL stored under the Internet_Check_URL
        /// app setting. The stream is closed again without being read.
        /// </summary>
        public bool CheckForInternetConnection()
        {
            try
            {
                using (var client = new System.Net.WebClient())
                {
                    // Reaching this point means the connection and response succeeded. Disposing
                    // the stream ends the request.
                    using (client.OpenRead(System.Configuration.ConfigurationManager.AppSettings["Internet_Check_URL"]))
                    {
                        return true;
                    }
                }
            }
            catch
            {
                // Any failure to open the stream, whatever its cause, is reported as no
                // connection.
                return false;
            }
        }

        /// <summary>
        /// Validates a downloaded update file and, if it passes, starts installing it. It mirrors
        /// the checks in Button_Browse_Click but receives raw bytes instead of a path.
        /// </summary>
        private void Install_Update_File(string p_File_ID,byte[] p_by_File, string Sender)
        {
            try
            {
                // The bytes are treated as UTF-8 text, which is the encrypted form of the file;
                // Decript then gives the readable header.
                string FData = System.Text.Encoding.UTF8.GetString(p_by_File, 0, (int)p_by_File.Length);
                FData = Function.Decript(FData, Encript_Decript_Val, "Install_Update_File");
                string _prid= null;
                string Result_Month = null;
                string _dbdate = null;
                bool state = false;
                // Keeps the text before the first "ready" and the text from "dbdate" up to
                // ";root.end", and strips newlines so the single-line regex can match across them.
                // If any of the three markers is missing, IndexOf returns -1 and Substring throws,
                // which lands in the catch.
                string read_data1 = FData.Substring(0, FData.IndexOf("ready")).Replace("\n", "");
                string read_data2 = FData.Substring(FData.IndexOf("dbdate"), FData.IndexOf(";root.end") - FData.IndexOf("dbdate")).Replace("\n", "");
                string fulldata = read_data1 + read_data2;
                // The greedy groups split the joined header. For
                // "app.root->prid=A,B;hdrid=H;dbdate=M->d1,d2", group 1 is "A,B", group 2 is "H",
                // group 3 is "M" (used as the month) and group 4 is "d1,d2" (the dates to
                // install).
                System.Text.RegularExpressions.Regex rx_6th = new System.Text.RegularExpressions.Regex(@"app.root->prid=(.*);hdrid=(.*);dbdate=(.*)->(.*)");
                var matches = rx_6th.Match(fulldata);
                if (rx_6th.IsMatch(fulldata))
                {
                    string line1data = matches.Groups[1].Value.ToString();
                    _prid = matches.Groups[2].Value.ToString();
                    Result_Month = matches.Groups[3].Value.ToString();
                    _dbdate = matches.Groups[4].Value.ToString();

                    // The processor ids allowed by this file. Using the example above, this gives
                    // {"A","B"}.
                    string[] split_data_prid = line1data.Split(',');

                    ///////////////// Check Process ID ////////////////
                    if (Config_ProcessorId == SystemProcessorId)
                    {
                        // A license mismatch shows this message and leaves state false, so the
                        // "invalid Update File." message follows it.
                        if(data_licensekey==licensekey)
                        {
                            // Accepts the file only when this machine's processor id is one of the
                            // ids listed in it.
                            for (int i = 0; i < split_data_prid.Length; i++)
                            {
                                if (SystemProcessorId == split_data_prid[i])
                                {
                                    state = true;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("invalid licensekey.");
                        }
                        ///////////////// Check Process ID ////////////////
                    }
                    else
                    {
                        // The stored processor id does not match this machine, so the method
                        // returns without the later "invalid Update File." message.
                        MessageBox.Show("Please set config File then install update file.");
                        return;
                    }
                }
                // state is false if the regex did not match, the license differed, or the machine
                // is not in the list.
                if (state)
                {
                    // The month acts as the file's identity. If any row in the data table already
                    // has it, the file is treated as installed.
                    if (Check_File(Result_Month))
                    {
                        MessageBox.Show("this update file already install...");
                    }
                    else
                    {
                        // Split always yields at least one element, so the worker's division by
                        // data_len never sees zero. For "d1,d2", two dates are installed.
                        string[] DateArray = _dbdate.Split(',');
                        timer_installation.Start();
                        Panel_Progress.Visible = true;
                        // Installation runs off the UI thread. Screen updates come back through
                        // Prog_Install_Update_File.
                        Thread Task_Install_Update_File_thread = new Thread(() => Task_Install_Update_File(Result_Month, DateArray));
                        Task_Install_Update_File_thread.Start();
                    }
                }
                else
                {
                    MessageBox.Show("invalid Update File.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Install_Update_File : " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Runs on the worker thread. It writes each date in order and reports after each write.
        /// The 300 ms pause keeps the progress visible even for short lists.
        /// </summary>
        private void Task_Install_Update_File(string Result_Month, string[] DateArray)
        {
            iscomplate =false;
            data_len = DateArray.Length;
            // The bar's maximum is split evenly over the dates with integer division. With a
            // maximum of 100 and 3 dates, each step is 33 and the bar ends at 99.
            prg_val = progressBar1.Maximum / data_len;
            int i = 0;
            foreach(string dt in DateArray)
            {
                Install_data(Result_Month, dt);
                // The loop index tells Prog_Install_Update_File which step has finished, so it can
                // detect the last one.
                Prog_Install_Update_File(i);
                System.Threading.Thread.Sleep(300);
                ++i;
            }
        }
        /// <summary>
        /// Advances the bar one step and, after the last date, resets the progress panel and ends
        /// the job.
        /// </summary>
        public void Prog_Install_Update_File(int i)
        {
            // Calls from the worker thread are posted to the UI thread with BeginInvoke. The
            // worker does not wait for the update.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int>(Prog_Install_Update_File), new object[] { i });
                return;
            }
            progressBar1.Increment(prg_val);
            int BarValue = progressBar1.Value;
            label_percennt.Text = "Installation " + BarValue.ToString() + "%";
            // True only for the last index. With 3 dates, data_len - 2 is 1, so only i = 2
            // finishes. With 1 date, i = 0 > -1 finishes at once.
            if (i > (data_len - 2))
            {
                Panel_Progress.Visible = false;

                T_Sec = 0;
                T_Min = 0;
                progressBar1.Value = 0;
                label_percennt.Text = "Installation 0%";
                timer_installation.Stop();
                // The download path reports "Installed" to the server, and its own timer shows the
                // result. The Browse path shows the result here.
                if (isOnline)
                {
                    UPD_File_Status("Installed", File_ID);
                }
                else
                {
                    ToastNotification.Show(this, "Installed update File Seccessfully...!!!", RalbeFen.Properties.Resources.Dialog_Status_Done_32, 1500, eToastGlowColor.Green, eToastPosition.MiddleCenter);
                    richTextBox1.Text = richTextBox1.Text + "Installed -> " + Install_File + "\n";
                }
            }
        }
        // Async to avoid UI lock and get the content.
        async void GetUpdateFiles(string p_License_No)
        {
            try
            {
                // Add TLS 1.2 support:
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                // Use a using block for the HTTP client to dispose of it properly.
                using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
                {
                    // Posts the license number to the update endpoint. The JSON reply either
                    // carries the file or a Response code explaining why not.
                    string url = API_ROOT + "client/updatefile_get.php";
                    var form = new System.Net.Http.FormUrlEncodedContent(new[]
                    {
                            new System.Collections.Generic.KeyValuePair<string, string>("auth_key", "YOUR_AUTH_KEY"),
                            new System.Collections.Generic.KeyValuePair<string, string>("License_No", p_License_No),
                    });

                    // Perform request with the URL we define with our form content.
                    System.Net.Http.HttpResponseMessage response = await client.PostAsync(url, form);

                    // If response is a success:
                    if (response.IsSuccessStatusCode)
                    {
                        string jsonString = await response.Content.ReadAsStringAsync();
                        JObject jObject = JObject.Parse(jsonString);

                        var success = jObject["success"];

                        // A missing or false "success" falls through to the Response handling
                        // below.
                        if (success != null && success.ToObject<bool>())
                        {
                            var REMOTE_FILE_ID = jObject["File_ID"].ToString();
                            File_ID = REMOTE_FILE_ID;
                            var REMOTE_FILE_Name = jObject["File_Name"].ToString();
                            Install_File = REMOTE_FILE_Name;
                            var file_source = jObject["file_src"];
                            // file_src is Base64 text. The decoded bytes are handed unchanged to
                            // Install_Update_File, which decrypts them itself.
                            byte[] p_by_File = Convert.FromBase64String(file_source.ToString());
                            string original_data = System.Text.Encoding.UTF8.GetString(p_by_File, 0, p_by_File.Length);
                            original_data = Function.Decript(original_data, Encript_Decript_Val, "GetUpdateFiles");

                            var result_file_name = REMOTE_FILE_Name;
                            result_file_name = result_file_name + "\n" + "File Install -> Yes";
                            // Nothing is installed unless the user answers Yes.
                            if (MessageBox.Show(result_file_name, "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                Install_File = REMOTE_FILE_Name;
                                // The continuation after the awaits resumes on the UI thread that
                                // called GetUpdateFiles, so Install_Update_File can touch controls
                                // directly.
                                Install_Update_File(REMOTE_FILE_ID, p_by_File, "Web");
                            }
                        }
                        else
                        {
                            // Any Response value other than the three below shows nothing.
                            string resVal = jObject["Response"]?.ToString();

                            if (resVal == "Pending")
                            {
                                MessageBox.Show("please paid file then install...!!!", "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else if (resVal == "Error")
                            {
                                MessageBox.Show(jObject["Mess"]?.ToString() ?? "Unknown Error", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else if (resVal == "PDOException")
                            {
                                MessageBox.Show("PDOE->Error", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show($"Error->StatusCode: {response.StatusCode}\nReason: {response.ReasonPhrase}");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error->Ex : " + ex.Message);
            }
        }

        #region UPDATE FILE STATUS 
        /// <summary>
        /// Shows the progress panel, then sends the status on a worker thread. timer_Status_UPD
        /// polls iscomplate and isfailed once a second and finishes the screen work when either
        /// turns true.
        /// </summary>
        private bool UPD_File_Status(string p_status, string p_File_ID)
        {
            // Starts the "Installed" status post for a downloaded file and returns at once; the
            // result is reported later by the timer, not through the return value.
            bool state = false;
            try
            {
                // Both flags are cleared before the timer starts, so a finished earlier post
                // cannot end this wait immediately.
                iscomplate = false;
                isfailed = false;
                // The timer ticks every second and calls Prog_UPD_File_Status, which stops it once
                // either flag is set.
                timer_Status_UPD.Start();
                Panel_Progress.Visible = true;
                label_percennt.Text = "";
                // The post runs on its own thread so the UI stays responsive while the timer
                // animates the bar.
                Thread Task_UPD_File_Status_thread = new Thread(() => Task_UPD_File_Status(p_status, p_File_ID));
                Task_UPD_File_Status_thread.Start();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return state;
        }

        // Async to avoid UI lock and get the content.
        async void Task_UPD_File_Status(string p_status, string p_File_ID)
        {
            try
            {
                // Stored before the request so the timer's finishing step knows which message to
                // show.
                File_Status = p_status;
                // Add TLS 1.2 support:
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                // Use a using block for the HTTP client to dispose of it properly.
                using (var client = new System.Net.Http.HttpClient())
                {
                    // URL we will connect to.
                    string url = API_ROOT + "client/updatefilestatus.php";

                    var form = new System.Net.Http.FormUrlEncodedContent(new[]
                    {
                            new System.Collections.Generic.KeyValuePair<string, string>("auth_key", "YOUR_AUTH_KEY"),
                            new System.Collections.Generic.KeyValuePair<string, string>("File_ID", p_File_ID),
                            new System.Collections.Generic.KeyValuePair<string, string>("Status", p_status),
                    });

                    // Perform request with the URL we define with our form content.
                    System.Net.Http.HttpResponseMessage response = await client.PostAsync(url, form);

                    // If response is a success:
                    if (response.IsSuccessStatusCode)
                    {
                        string jsonString = await response.Content.ReadAsStringAsync();
                        JObject jObject = JObject.Parse(jsonString);

                        // Accepts a JSON true, whose text is "True" and becomes "true" after
                        // ToLower, or the value 1.
                        if ((jObject["success"]?.ToString().ToLower() == "true") ||
                            (jObject["success"]?.ToString() == "1"))
                        {
                            iscomplate = true;
                        }
                        else
                        {
                            // A missing Response is read as "" and matches neither case, so the
                            // post just counts as failed.
                            string resVal = jObject["Response"]?.ToString() ?? "";

                            if (resVal == "Error")
                            {
                                MessageBox.Show(jObject["Mess"]?.ToString() ?? "Unknown Error", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                // A server-reported error shuts the whole application down after
                                // its message.
                                Application.Exit();
                            }
                            else if (resVal == "PDOException")
                            {
                                MessageBox.Show("PDOE->Error", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                Application.Exit();
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show($"Error->StatusCode: {response.StatusCode}\nReason: {response.ReasonPhrase}");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error->Ex : " + ex.Message);
            }
            finally
            {
                // Runs after every outcome, including exceptions, so exactly one of the two flags
                // ends up true and the polling timer always has a stop condition.
                isfailed = !iscomplate;
            }
        }

        /// <summary>
        /// Called once per timer tick. It cycles the bar in steps of 10 as a busy indicator, then
        /// finishes the panel when the status post has ended.
        /// </summary>
        public void Prog_UPD_File_Status(int i)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<int>(Prog_UPD_File_Status), new object[] { i });
                return;
            }
            // With a maximum of 100 the bar goes 0, 10, … 100, and the next tick resets it to 0.
            if (progressBar1.Value < progressBar1.Maximum)
            {
                progressBar1.Increment(10);
                label_percennt.Text = "";
            }
            else
            {
                progressBar1.Value = 0;
                
            }

            // Reads flags written by the worker thread. The first tick after either is set stops
            // the timer and resets the panel and clock.
            if (iscomplate || isfailed)
            {
                timer_Status_UPD.Stop();
                Panel_Progress.Visible = false;

                T_Sec = 0;
                T_Min = 0;
                progressBar1.Value = 0;
                label_percennt.Text = "Installation 0%";
                // A failed request has shown its own message.
                if (isfailed) return;

                // File_Status picks the wording. This form only posts "Installed", so the other
                // branch covers any other status passed in.
                if (File_Status == "Installed")
                {
                    ToastNotification.Show(this, "Installed update File Seccessfully...!!!", RalbeFen.Properties.Resources.Dialog_Status_Done_32, 1500, eToastGlowColor.Green, eToastPosition.MiddleCenter);
                    richTextBox1.Text = richTextBox1.Text + "Installed -> " + Install_File + "\n";
                }
                else
                {
                    ToastNotification.Show(this, "Downloaded update File Seccessfully...!!!", RalbeFen.Properties.Resources.Dialog_Status_Done_32, 1500, eToastGlowColor.Green, eToastPosition.MiddleCenter);
                    richTextBox1.Text = richTextBox1.Text + "Downloaded -> " + Install_File + "\n";
                }

            }
        }

        /// <summary>
        /// Advances the busy bar, then the elapsed-time label. The empty catch stops a tick failure
        /// from reaching the message loop.
        /// </summary>
        private void timer_Status_UPD_Tick(object sender, EventArgs e)
        {
            try
            {
                Prog_UPD_File_Status(1);
                // Shows the time and then counts up. At 59 seconds the tick only rolls over to the
                // next minute without redrawing, so the label jumps from :58 to the next minute's
                // :00 one tick later. Hours are fixed at 00.
                if (T_Sec < 59)
                {
                    label_Progress_Time.Text = "00:" + NumberFormat(T_Min) + ":" + NumberFormat(T_Sec);
                    T_Sec = T_Sec + 1;
                }
                else
                {
                    T_Sec = 0;
                    T_Min = T_Min + 1;
                }
            }
            catch (Exception)
            {
            }
            
        }
        #endregion
        /// <summary>
        /// Adds one (month, date) row to the data table unless that exact pair is already there.
        /// Repeated dates in a file are therefore written once.
        /// </summary>
        private void Install_data(string Dmonth, string Ddate)
        {
            try
            {
                conn_data.Open();
                string[] field = { lstdb.Col_dDate };
                // Table, column names and values are encrypted before being built into the query,
                // because the table stores them in encrypted form. The Select_Query and
                // Insert_Query helpers take the same key for the same reason.
                string Tab_data = Function.Encript( lstdb.Tab_data,Encript_Decript_Val, "Install_data");
                string Col_dMonth = Function.Encript(lstdb.Col_dMonth,Encript_Decript_Val, "Install_data");
                string Col_dDate = Function.Encript(lstdb.Col_dDate, Encript_Decript_Val, "Install_data");
                string val_Dmonth = Function.Encript(Dmonth, Encript_Decript_Val, "Install_data");
                string val_Ddate = Function.Encript(Ddate, Encript_Decript_Val, "Install_data");
                // Quotes in the encrypted values are doubled so they stay inside the SQL string
                // literals.
                string Query = "SELECT " + Col_dMonth +" FROM " + Tab_data + " WHERE " + Col_dMonth+ "='" + val_Dmonth.Replace("'", "''") + "' AND " + Col_dDate +"='" + val_Ddate.Replace("'", "''") + "';";
                SQLiteCommand Cmddata = new SQLiteCommand(Query, conn_data);
                SQLiteDataReader dRdata = Cmddata.ExecuteReader();
                // A row already exists, so nothing is written.
                if (dRdata.Read())
                {
                    dRdata.Dispose();
                    conn_data.Close();
                }
                else
                {
                    dRdata.Dispose();
                    conn_data.Close();
                    string[] field2 = { lstdb.Col_dDate, lstdb.Col_dMonth};
                    string[] Value2 = { Ddate, Dmonth };
                    // The connection was closed after the lookup and is reopened just for the
                    // insert.
                    string Querydata1 = lstdb.Insert_Query(lstdb.Tab_data, field2, Value2, dbHelper.Encript_Decript_Val);
                    SQLiteCommand Cmddata1 = conn_data.CreateCommand();
                    Cmddata1.CommandText = Querydata1;
                    conn_data.Open();
                    Cmddata1.ExecuteNonQuery();
                    conn_data.Close();
                }
            }
            catch (Exception ex)
            {
                conn_data.Close();
                MessageBox.Show("iD : " + ex.Message);
            }
        }

        /// <summary>
        /// Returns true when any row in the data table has the given month after decryption. This
        /// is what marks an update file as already installed.
        /// </summary>
        private bool Check_File(string Fmonth)
        {
            bool state = false;
            try
            {
                string[] field = { lstdb.Col_dMonth };
                // Every row is read and decrypted one by one, because the stored values are
                // encrypted and cannot be matched in SQL.
                string QueryFile = lstdb.Select_Query(lstdb.Tab_data, field, dbHelper.Encript_Decript_Val);
                SQLiteCommand CmdFile = conn_data.CreateCommand();
                CmdFile.CommandText = QueryFile;
                conn_data.Open();
                SQLiteDataReader dRFile = CmdFile.ExecuteReader();
                // Stops at the first match. An empty table leaves state false.
                while(dRFile.Read())
                {
                    string Temp_Month = Function.Decript(dRFile[0].ToString(), Encript_Decript_Val, "Check_File");
                    if (Fmonth == Temp_Month)
                    {
                        state = true;
                        break;
                    }
                }
                dRFile.Close();
                conn_data.Close();
            }
            catch(Exception ex)
            {
                conn_data.Close();
                MessageBox.Show("CF->Error : " + ex.Message);
            }
            return state;
        }

        /// <summary>
        /// Pads a number to two digits for the clock label: 7 becomes "07", and 12 stays "12".
        /// </summary>
        private string NumberFormat(int Num)
        {
            string NNo = "";
            if (Num < 10)
            {
                NNo = "0" + Num.ToString();
            }
            else
            {
                NNo = Num.ToString();
            }
            return NNo;
        }
        /// <summary>
        /// Same clock step as timer_Status_UPD_Tick, used while a file is being installed.
        /// Prog_Install_Update_File stops it and resets the counters.
        /// </summary>
        private void timer_installation_Tick(object sender, EventArgs e)
        {
            if (T_Sec < 59)
            {
                label_Progress_Time.Text = "00:" + NumberFormat(T_Min) + ":" + NumberFormat(T_Sec);
                T_Sec = T_Sec + 1;
            }
            else
            {
                T_Sec = 0;
                T_Min = T_Min + 1;
            }
        }

        /// <summary>
        /// The panel is hidden before Startup, so it only appears while an install or status post
        /// is running.
        /// </summary>
        private void Form_Update_Load(object sender, EventArgs e)
        {
            Panel_Progress.Visible = false;
            Startup();
        }

        /// <summary>
        /// Installs an update file chosen from disk. It uses the same parsing and checks as
        /// Install_Update_File, but reads the file as text and marks the run as offline.
        /// </summary>
        private void Button_Browse_Click(object sender, EventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog1 = new OpenFileDialog();
                openFileDialog1.Filter = "BRADAVAN Update Files (*.lstuf)|*.lstuf";
                openFileDialog1.Title = "Select Customer Image";
                if (Temp_Path == "")
                {
                    // Used only until a file has been picked. After that, Temp_Path holds the last
                    // chosen file's folder.
                    openFileDialog1.InitialDirectory = @"D:\";
                }
                else
                {
                    openFileDialog1.InitialDirectory = Temp_Path;
                }
                if (openFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    string File_Name = openFileDialog1.FileName.ToString();
                    // Remembered so the next dialog opens in the same folder.
                    Temp_Path = System.IO.Path.GetDirectoryName(File_Name);
                    bool state = false;
                    // The bare file name, without its folder, is what appears in the install log.
                    Install_File = openFileDialog1.SafeFileNames[0];
                    string _prid = null;
                    string Result_Month = null;
                    string _dbdate = null;
                    // The whole file is read as text and decrypted before its header is parsed.
                    string original_data = System.IO.File.ReadAllText(File_Name);
                    original_data = Function.Decript(original_data, Encript_Decript_Val, "Button_Browse_Click");
                    // Same marker cutting as in Install_Update_File. A missing "ready", "dbdate"
                    // or ";root.end" makes Substring throw, which is caught below.
                    string read_data1 = original_data.Substring(0, original_data.IndexOf("ready")).Replace("\n", "");
                    string read_data2 = original_data.Substring(original_data.IndexOf("dbdate"), original_data.IndexOf(";root.end") - original_data.IndexOf("dbdate")).Replace("\n", "");
                    string fulldata = read_data1 + read_data2;
                    System.Text.RegularExpressions.Regex rx_6th = new System.Text.RegularExpressions.Regex(@"app.root->prid=(.*);hdrid=(.*);dbdate=(.*)->(.*)");
                    var matches = rx_6th.Match(fulldata);
                    if (rx_6th.IsMatch(fulldata))
                    {
                        string line1data = matches.Groups[1].Value.ToString();
                        _prid = matches.Groups[2].Value.ToString();
                        Result_Month = matches.Groups[3].Value.ToString();
                        _dbdate = matches.Groups[4].Value.ToString();

                        string[] split_data_prid = line1data.Split(',');

                        ///////////////// Check Process ID ////////////////
                        if (Config_ProcessorId == SystemProcessorId)
                        {
                            // A mismatch shows this message and leaves state false, so "invalid
                            // Update File." is shown as well.
                            if(licensekey==data_licensekey)
                            {
                                for (int i = 0; i < split_data_prid.Length; i++)
                                {
                                    if (SystemProcessorId == split_data_prid[i])
                                    {
                                        state = true;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show("invalid licensekey.");
                            }
                           
                            ///////////////// Check Process ID ////////////////
                        }
                        else
                        {
                            MessageBox.Show("Please set config File then install update file.");
                            return;
                        }
                    }

                    
                    // Reached only after a regex match, a license match and this machine being in
                    // the file's processor list.
                    if (state)
                    {
                        if (Check_File(Result_Month))
                        {
                            MessageBox.Show("this update file already install...");
                        }
                        else
                        {
                            // Set before the worker starts, so the last progress step shows the
                            // local success message instead of posting a status.
                            isOnline = false;
                            string[] DateArray = _dbdate.Split(',');
                            timer_installation.Start();
                            Panel_Progress.Visible = true;
                            Thread Task_Install_Update_File_thread = new Thread(() => Task_Install_Update_File(Result_Month, DateArray));
                            Task_Install_Update_File_thread.Start();
                        }
                    }
                    else
                    {
                        MessageBox.Show("invalid Update File.");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("OpenFileDialog()" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Starts a download: it marks the run as online, optionally probes the network, then calls
        /// GetUpdateFiles.
        /// </summary>
        private void Button_Download_Click(object sender, EventArgs e)
        {
            // The button is disabled and the wait cursor shown during the synchronous network
            // probe.
            Button_Download.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            isOnline = true;
            if (CheckInternetStatus)
            {
                if (CheckForInternetConnection())
                {
                    // GetUpdateFiles is async void, so control comes back here at its first await
                    // and the button is re-enabled before the download has finished.
                    GetUpdateFiles(licensekey);
                }
                else
                {
                    MessageBox.Show("Internet not access", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            else
            {
                GetUpdateFiles(licensekey);
            }
            // Runs even when the probe failed, so the user can try again.
            Button_Download.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        private void Button_Exit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        /// <summary>
        /// Copies the license key to the clipboard. The empty catch ignores clipboard failures.
        /// </summary>
        private void Link_License_No_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                Clipboard.SetText(licensekey);
            }
            catch (Exception)
            {
            }
        }

        private void Link_Web_URl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Marks the link as visited, which changes it to the visited color.
            Link_Web_URl.LinkVisited = true;
            // The URL is passed to the shell, which opens it with the default handler. Mono's shell
            // on Linux does not hand URLs on, so there it goes to xdg-open.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", "\"" + weburl + "\"");
            else
                System.Diagnostics.Process.Start(weburl);
        }
    }
}
