/*
 * Drives a frequency response analyzer through a DeviceInterface, and turns its replies, or a
 * binary file it wrote, into MeasuredData header, parameter and content objects. FRA5097 owns the
 * device and a lock flag. A Controller sets the flag for as long as it lives, and checkLocked
 * makes readString, readStrings, getController and the execute methods of GetStatusCommand and
 * GetMeasuredDataCommand throw while it is set. GetStatusCommand reads settings with mnemonics and
 * headers off, then opens a Controller, which turns them back on, to list files.
 * ReadDataFromFileCommand1 parses the same kinds of values from a file in a fixed order, and the
 * last classes build the start-up table and the device factory.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using GraphLib;

namespace Graph
{
    //****************************************
    // 5097デバイスクラス
    //****************************************
    /// <summary>
    /// 5097デバイスクラス
    /// </summary>
    public class FRA5097 : IDisposable
    {
        /// <summary>
        /// Gives scoped exclusive use of the device: while a Controller exists, the owner's locked
        /// flag is true, so callers that go through checkLocked are refused. Create it in a using
        /// block so that Dispose clears the flag.
        /// </summary>
        public class Controller : IDisposable, DeviceController
        {
            FRA5097 fra5097;
            /// <summary>
            /// Copied from the owner at construction and set to null by Dispose, so sendCommand or
            /// getResponse after Dispose fails with a NullReferenceException.
            /// </summary>
            DeviceInterface device;
            /// <summary>
            /// The constructor does not call checkLocked itself; getController does that before
            /// creating one. The flag is set before the first command, so if sending fails, Dispose
            /// clears it again before the exception is rethrown.
            /// </summary>
            public Controller(FRA5097 fra5097)
            {
                this.fra5097 = fra5097;
                device = fra5097.device;
                fra5097.locked = true;
                try
                {
                    // Turns mnemonic and header mode on. GetStatusCommand switches them off for
                    // its plain reads, so this mode is back in force when it lists files through a
                    // Controller.
                    sendCommand("setup mnemonic on;setup header on");
                }
                catch
                {
                    Dispose();
                    throw;
                }
            }

            /// <summary>
            /// Releases the lock without closing the device; closing is left to FRA5097.Dispose.
            /// </summary>
            public void Dispose()
            {
                fra5097.locked = false;
                device = null;
            }

            /// <summary>
            /// Appends the newline terminator. There is no lock check and no reply is read.
            /// </summary>
            public void sendCommand(string str)
            {
                device.SendString(str + "\n");
            }

            /// <summary>
            /// A string starting with "?" is treated as a query and its reply is returned; anything
            /// else is sent as a command and "" is returned. For example, "?file dir mass" yields
            /// the listing, while "file delete mass AB" yields "".
            /// </summary>
            public string getResponse(string str)
            {
                if (str.StartsWith("?"))
                    return device.ReadString(str + "\n");
                sendCommand(str);
                return "";
            }

            /// <summary>
            /// 指定したメモリタイプのファイル一覧を取得する。
            /// </summary>
            /// <param name="memoryType">"mass" or "permanent"</param>
            /// <returns>指定したメモリタイプのファイル一覧</returns>
            public File[] getFiles(string memoryType)
            {
                // Hands the raw directory reply to File.getFiles, which stores the memory type on
                // each entry so that getDeleteCommand and getLoadCommand can name it later.
                return File.getFiles(getResponse("?file dir " + memoryType), memoryType);
            }
        }

        /// <summary>
        /// ファイルのクラス
        /// </summary>
        public class File
        {
            string name;
            string memoryType;
            DateTime dateTime;

            public string Name
            {
                get { return name; }
            }

            public string MemoryType
            {
                get { return memoryType; }
            }

            public DateTime DateTime
            {
                get { return dateTime; }
            }

            /// <summary>
            /// Expects a comma-separated line: field 0 is the name, trimmed, and fields 1 and 2 are
            /// joined with a space and parsed as date and time. Extra fields are ignored. Fewer
            /// than three fields throw IndexOutOfRangeException, and a date that will not parse
            /// throws FormatException.
            /// </summary>
            public File(String str, string memoryType)
            {
                String[] strs = str.Split(',');

                name = strs[0].Trim();
                this.memoryType = memoryType;
                dateTime = DateTime.Parse(strs[1] + " " + strs[2]);
            }

            /// <summary>
            /// 与えられた文字列からファイルのリストを作成する。
            /// </summary>
            /// <param name="response">文字列</param>
            /// <returns>ファイルのリスト</returns>
            public static File[] getFiles(string response, string memoryType)
            {
                // Makes one entry per line of the reply. Lines that are exactly empty, such as the
                // one after a trailing newline, are skipped; any other line must parse, or the
                // whole call throws.
                string[] strs = response.Split('\n');
                List<File> files = new List<File>();
                foreach (string str in strs)
                {
                    if (str != "")
                        files.Add(new File(str, memoryType));
                }
                return files.ToArray();
            }

            public string getDeleteCommand()
            {
                // Example: memory type "mass" and name "AB" give "file delete mass AB".
                return string.Format("file delete {0} {1}", memoryType, name);
            }

            public string getLoadCommand(int tagNo)
            {
                // Example: "permanent", "AB" and tag 3 give "file load permanent AB, 3". Only the
                // tag number is preceded by a comma.
                return string.Format("file load {0} {1}, {2}", memoryType, name, tagNo);
            }
        }

        //****************************************
        public struct Status
        {
            /// <summary>
            /// Snapshot returned by GetStatusCommand. The two file arrays hold the
            /// Controller.getFiles results for mass memory and for permanent memory.
            /// </summary>
            public double sweepMaxFrequency;
            public double sweepMinFrequency;
            public double oscAmplitude;
            public int integration;
            public int oscMode;

            public File[] massMemoryFiles;
            public File[] permanentMemoryFiles;

            /// <summary>
            /// Takes the maximum frequency before the minimum, which is the reverse of the order in
            /// which "?sweep range" reports them.
            /// </summary>
            public Status(double sweepMaxFrequency, double sweepMinFrequency, double oscAmplitude, int integration, int oscMode,
                File[] massMemoryFiles, File[] permanentMemoryFiles)
            {
                this.sweepMaxFrequency = sweepMaxFrequency;
                this.sweepMinFrequency = sweepMinFrequency;
                this.oscAmplitude = oscAmplitude;
                this.integration = integration;
                this.oscMode = oscMode;

                this.massMemoryFiles = massMemoryFiles;
                this.permanentMemoryFiles = permanentMemoryFiles;
            }
        }

        //****************************************
        public class GetStatusCommand : ProgressiveCommand<Status>
        {
            FRA5097 fra5097;
            public GetStatusCommand(FRA5097 fra5097)
            {
                this.fra5097 = fra5097;
            }

            /// <summary>
            /// Checks the lock, switches mnemonics and headers off so that replies are bare
            /// comma-separated values, reads four settings and then lists files through a
            /// Controller. Progress is reported at 0, 1/6, 1/3, 1/2, 2/3, 5/6 and 1. A locked
            /// device throws before the try block, so its message stays as it is. Any later failure
            /// is replaced by a new Exception with no inner exception.
            /// </summary>
            public override Status execute()
            {
                fra5097.checkLocked();
                try
                {
                    fra5097.device.SendString("setup mnemonic off;setup header off\n");
                    notify("Reading parameters 1 of 4", 0f);
                    // In the reply, field 0 is the minimum frequency and field 1 the maximum.
                    string[] strs = fra5097.readStrings("?sweep range");
                    double sweepMinFrequency = double.Parse(strs[0]);
                    double sweepMaxFrequency = double.Parse(strs[1]);

                    notify("Reading parameters 2 of 4", 1f / 6);
                    strs = fra5097.readStrings("?oscillator amplitude");
                    double oscAmplitude = double.Parse(strs[0]);

                    notify("Reading parameters 3 of 4", 1f / 3);
                    strs = fra5097.readStrings("?measure integration cycle");
                    int integration = int.Parse(strs[0]);

                    notify("Reading parameters 4 of 4", 0.5f);
                    strs = fra5097.readStrings("?oscillator mode");
                    int oscMode = int.Parse(strs[0]);

                    // Taken only after the readStrings calls, because readStrings checks the lock
                    // and would throw once the Controller has set it. The using block releases the
                    // lock even when a listing fails, before the catch replaces the error.
                    using (Controller controller = fra5097.getController())
                    {
                        notify("Getting mass memory files", 2f / 3);
                        File[] massMemoryFiles = controller.getFiles("mass");

                        notify("Getting permanent memory files", 5f / 6);
                        File[] permanentMemoryFiles = controller.getFiles("permanent");

                        notify("", 1);
                        return new Status(sweepMaxFrequency, sweepMinFrequency, oscAmplitude, integration, oscMode,
                            massMemoryFiles, permanentMemoryFiles);
                    }
                }
                catch
                {
                    throw new Exception("Failed to get status.");
                }
            }
        }
        //****************************************
        public class GetMeasuredDataCommand : ProgressiveCommand<MeasuredData>
        {
            FRA5097 fra5097;
            DeviceInterface device;
            /// <summary>
            /// A tag from 1 to 6 selects that stored record directly; any other value makes execute
            /// ask the device for the current one.
            /// </summary>
            int tagNo;

            public GetMeasuredDataCommand(FRA5097 fra5097, int tagNo)
            {
                this.fra5097 = fra5097;
                device = fra5097.device;
                this.tagNo = tagNo;
            }
            /// <summary>
            /// FRAデバイスからの測定データ取得コマンド
            /// </summary>
            public override MeasuredData execute()
            {
                // Only checks the lock and does not take it, so this command runs without a
                // Controller.
                fra5097.checkLocked();
                string tag = "";
                notify("Reading headers", 0);
                // Example: tagNo 4 becomes "4". tagNo 0 sends "?data current" and uses the reply
                // with trailing CR and LF removed.
                if (1 <= tagNo && tagNo <= 6)
                {
                    tag = tagNo.ToString();
                }
                else
                {
                    tag = device.ReadString("?data current");
                    tag = tag.Trim('\r', '\n');
                }
                //データ送出開始 ロングネームとヘッダを無効にして簡潔にした。
                device.Clear();
                // Every later reply is parsed as bare values, so this has to come before the
                // header, parameter and content reads.
                device.SendString("setup mnemonic off;setup header off\n");
                
                // Arguments are evaluated left to right, so the identifier, the condition record
                // and the data are queried in that order, matching progress values 0, 1/8 and 1/4
                // onward.
                return new MeasuredData(getHeader(), getParameter(tag), getContent(tag));
            }

            protected MeasuredDataHeader getHeader()
            {
                // Only the trimmed identifier reply is kept. The file size and parameter size are
                // 0, and the version and date strings are empty.
                return new MeasuredDataHeader(0,0, device.ReadString("?identifier").Trim(), "", "");
            }

            protected MeasuredDataParameter getParameter(string tagNo)
            {
                //ウィンドウ１
                notify("Reading parameters", 1f/8);
                string str = device.ReadString("?data read condition " + tagNo ).Trim();
                // The quoted comment is replaced by an empty pair of quotes before splitting, so
                // commas inside it cannot shift later field indexes. The pattern is greedy, so
                // everything from the first quote to the last is removed.
                string[] strs = Regex.Replace(str, "\".*\"", "\"\"").Split(new char[] { ',', '\r', '\n' });
                //ウィンドウ１
                short window = 0;
                // Field 0 is not used. Fields 2 and 3 are date and time, field 4 is the emptied
                // comment, and fields 5 to 20 follow in the order read below. window and
                // correctType are fixed at 0.
                short dataType = short.Parse(strs[1]);			// dataType
                short correctType = 0;
                DateTime dt = DateTime.Parse(strs[2]+" "+strs[3]);
                short year = (short)dt.Year;				// year
                short month = (short)dt.Month;		        // month
                short date = (short)dt.Day;			        // date
                short hour = (short)dt.Hour;			    // hour
                short minute = (short)dt.Minute;			// minute
                // Taken from the unmodified reply, so any commas inside the comment are kept.
                string comments = Regex.Match(str, "\"(.*)\"").Groups[1].Value;     // comment
                double userCapaValue = double.Parse(strs[5]);	// capacitor
                double userRind = double.Parse(strs[6]);		// resistor
                short rSoKind = short.Parse(strs[7]);		// Rs/Ri
                double minFreq = double.Parse(strs[8]);		// start frequency
                double maxFreq = double.Parse(strs[9]);		// stop frequency
                short sweepResolutionKind = short.Parse(strs[10]);		// sweep resolution mode
                MeasuredDataParameter.SweepResolution sweepResolution = null;
                // Kinds 0 to 2 take field 11 as a step count and pass the kind along. Kind 3 takes
                // field 11 as a width in hertz. Any other kind leaves sweepResolution null.
                if (0 <= sweepResolutionKind && sweepResolutionKind <= 2)
                    sweepResolution = new MeasuredDataParameter.SweepResolutionSteps(short.Parse(strs[11]), sweepResolutionKind);
                else if (sweepResolutionKind == 3)
                    sweepResolution = new MeasuredDataParameter.SweepResolutionHertz(double.Parse(strs[11]));	// sweep resolution

                MeasuredDataParameter.IntegralType integration = null;
                // Type 0 reads field 13 as a cycle count and type 1 reads it as seconds; any other
                // value leaves integration null.
                switch (short.Parse(strs[12]))	// number type
                {
                    case 0:
                        integration = new MeasuredDataParameter.IntegralTypeCycle(short.Parse(strs[13]));	// number
                        break;

                    case 1:
                        integration = new MeasuredDataParameter.IntegralTypeSecond(double.Parse(strs[13]));			// number
                        break;
                }

                MeasuredDataParameter.DelayType delay = null;
                // Type 0 reads field 15 as a cycle count and type 1 reads it as seconds; any other
                // value leaves delay null.
                switch (short.Parse(strs[14]))	// delay type
                {
                    case 0:
                        delay = new MeasuredDataParameter.DelayTypeCycle(short.Parse(strs[15]));	// delay
                        break;

                    case 1:
                        delay = new MeasuredDataParameter.DelayTypeSecond(double.Parse(strs[15]));		// delay
                        break;
                }
                // A reply with fewer than 21 fields throws IndexOutOfRangeException when these are
                // read.
                short lockInAmplifierRsDisplay = short.Parse(strs[16]);	// Rs Display
                short lockInAmplifierXsDisplay = short.Parse(strs[17]);	// Xs Display
                short lockInAmplifierAmpDisplay = short.Parse(strs[18]);		// Amp Display
                short lockInAmplifierPhsDisplay = short.Parse(strs[19]);		// Phs Display
                short wvoltAmpDisplay = short.Parse(strs[20]);			// V mag Display
 
                return new MeasuredDataParameter(window,
                    dataType,
                    correctType,
                    year,
                    month,
                    date,
                    hour,
                    minute,
                    comments,
                    userCapaValue,
                    userRind,
                    rSoKind,
                    minFreq,
                    maxFreq,
                    sweepResolutionKind,
                    sweepResolution,
                    integration,
                    delay,
                    lockInAmplifierRsDisplay,
                    lockInAmplifierXsDisplay,
                    lockInAmplifierAmpDisplay,
                    lockInAmplifierPhsDisplay,
                    wvoltAmpDisplay);
            }

            protected MeasuredDataContent getContent(string tagNo)
            {
                notify("Reading data on CH1", 1f / 4);
                // Point count of the record, which sizes all four arrays. A count of 0 makes no
                // chunk requests and gives empty content.
                int dataNum = int.Parse(device.ReadString("?data read size " + tagNo + "\n"));
                // Saved so the analysis channel can be restored after the CH1 and CH2 templates
                // change it.
                string analysisChannel = device.ReadString("?display analysis\n");
                double[] frequencies = new double[dataNum];
                double[] reals = new double[dataNum];
                double[] imaginaries = new double[dataNum];
                double[] ch2_reals = new double[dataNum];

                //ウィンドウ２に記載されたテンプレートを使用するのではなく、取得するデータを限定するように変更
                device.SendString("display analysis ch1;data template double, sweep, r, theta\n");

                MeasuredDataReader reader;
                char repData1; char repData2;
                int repData2_null;	// repData2から返されるNULL文字列の長さ
                char[] repDatas;
                // Points per request for CH1, where each point is three doubles: frequency, real
                // and imaginary.
                int sendDataNum = 170;
                int startNo = 0;
                int endNo = 0;

                // startNo steps by 170 and endNo is capped at dataNum, so each request asks for
                // endNo - startNo points. Example: dataNum 400 gives requests at 0 for 170, at 170
                // for 170 and at 340 for 60. The outer i is only declared here; the inner loop
                // reuses it as the array index.
                for (int i = 0; startNo < dataNum; startNo += sendDataNum)
                {
                    // Progress runs from 1/4 toward 5/8 over CH1. With dataNum 340 and startNo 170
                    // it is 1/4 + 510/2720 = 0.4375.
                    notify(string.Format("Reading data on CH1 {0} / {1}", startNo, dataNum), 1f / 4 + startNo * 3f / (dataNum * 8));
                    endNo = endNo + sendDataNum;
                    if (endNo > dataNum) endNo = dataNum;
                    reader = new MeasuredDataReader(device.ReadBinary(string.Format("?data read data {0},{1},{2}\n", tagNo, startNo, endNo - startNo)));
                    // Each binary reply starts with a prefix. One char is discarded, the next is a
                    // decimal digit N, and N more chars are skipped, after which the doubles
                    // begin. If the second char is not a digit, int.Parse throws. Example: a digit
                    // 3 skips three chars.
                    repData1 = reader.ReadChar();
                    repData2 = reader.ReadChar();
                    repData2_null = int.Parse(repData2.ToString());
                    repDatas = reader.ReadChars(repData2_null);

                    // Reads frequency, real and imaginary per point, in the same order as the
                    // template sent before the loop.
                    for (i = startNo; i < endNo; ++i)
                    {
                        frequencies[i] = reader.ReadDouble();
                        reals[i] = reader.ReadDouble();
                        imaginaries[i] = reader.ReadDouble();
                    }
                }

                notify("Reading data on CH2", 5f / 8);
                // Switches to CH2 with a one-value template, so each point is a single double and
                // chunks grow to 511 points.
                device.SendString("display analysis ch2;data template double, r\n");
                sendDataNum = 511;
                startNo = 0;
                endNo = 0;
                for (int j = 0; startNo < dataNum; startNo += sendDataNum)
                {
                    endNo += sendDataNum;
                    if (endNo > dataNum) endNo = dataNum;
                    // CH2 progress continues from 5/8 toward 1 by the same formula.
                    notify(string.Format("Reading data on CH2 {0} / {1}", startNo, dataNum), 5f / 8 + startNo * 3f / (dataNum * 8));
                    reader = new MeasuredDataReader(device.ReadBinary(string.Format("?data read data {0},{1},{2}\n", tagNo, startNo, endNo - startNo)));
                    repData1 = reader.ReadChar();
                    repData2 = reader.ReadChar();
                    repData2_null = int.Parse(repData2.ToString());
                    repDatas = reader.ReadChars(repData2_null);

                    for (j = startNo; j < endNo; ++j)
                    {
                        ch2_reals[j] = reader.ReadDouble();
                    }
                }

                // Joins the two channels point by point. The CH2 value goes in the fourth slot and
                // the fifth slot is always 0.
                MeasuredDataContent.RawData[] rawDatas = new MeasuredDataContent.RawData[dataNum];
                for (int i = 0; i < dataNum; ++i)
                {
                    rawDatas[i] = new MeasuredDataContent.RawData(frequencies[i], reals[i], imaginaries[i], ch2_reals[i], 0);
                }
                // Restores the analysis channel that was read before the templates were changed.
                device.SendString("display analysis " + analysisChannel + "\n");
                notify("", 1);

                return new MeasuredDataContentRaw(rawDatas);
            }

        }

        /// <summary>
        /// Shared with every Controller and command created from this object, and closed by
        /// Dispose.
        /// </summary>
        private DeviceInterface device;
        public bool Locked
        {
            get { return locked; }
        }

        /// <summary>
        /// True only while a Controller is alive; read by checkLocked and the Locked property.
        /// </summary>
        bool locked = false;
        const int bufferSize = 4096;

        public FRA5097(DeviceInterface device)
        {
            this.device = device;
        }

        public void Dispose()
        {
            // Closes the device without checking the lock, even while a Controller still refers to
            // it.
            if (device != null)
                device.Close();
        }

        /// <summary>
        /// 引数に指定した文字列を送信し、返された値を返す
        /// </summary>
        /// <param name="str">コマンド</param>
        /// <returns>返された値</returns>
        public string readString(string str)
        {
            checkLocked();
            // Returns the raw reply with no trimming or splitting.
            return device.ReadString(str);
        }

        /// <summary>
        /// 引数に指定したコマンドを送信し、返された値をカンマ区切りで分けた値を返す。
        /// </summary>
        /// <param name="str">コマンド</param>
        /// <returns>返された値をカンマ区切りで並んだ値</returns>
        public string[] readStrings(string str)
        {
            checkLocked();
            // Trims the reply, then splits it on comma, CR and LF. Example: "1.5,2.5\r\n" becomes
            // ["1.5", "2.5"]. An embedded CR LF pair yields an empty entry between them.
            return device.ReadString(str).Trim().Split(",\r\n".ToCharArray());
        }

        private void checkLocked()
        {
            // A plain Exception with the message "Device is locked." is thrown while a Controller
            // is alive.
            if (locked)
                throw new Exception("Device is locked.");
        }

        public Controller getController()
        {
            // Checking first stops a second Controller from being created while one is alive; the
            // new Controller then sets the flag itself.
            checkLocked();
            return new Controller(this);
        }
    }

    //****************************************
    // 初期化クラス
    //****************************************
    /// <summary>
    /// Unit5097の「graph.ini」「device.ini」を読み込んで、
    /// メインアプリケーションで利用する為の
    /// DeviceFactory5097とDataFactoryを生成するクラス
    /// </summary>
    public class InitApplicationCommand1 : Command
    {
        /// <summary>
        /// コンソールアプリケーションの通常実行メソッド
        /// </summary>
        public System.Collections.Hashtable execute()
        {
            // 初期設定ファイル「graph.ini」を生成
            System.Collections.Hashtable mainSetting
                = new ParseConfigFileCommand("graph.ini").execute();

            // 言語別設定ファイル「lang-??.ini」を生成
            string languageFileName
                = mainSetting["language"].ToString() + ".ini";
            // The file name is the "language" value from graph.ini plus ".ini". If that key is
            // missing, the Hashtable returns null and ToString throws.
            System.Collections.Hashtable langSetting
                = new ParseConfigFileCommand(languageFileName).execute();

            // 使用デバイス情報の読み込み
            System.Collections.Hashtable table = new System.Collections.Hashtable();

            // The device factory is built from device.ini. The returned table holds exactly four
            // keys: deviceFactory, dataFactory, languageSetting and settingFormFactory.
            table["deviceFactory"] = new DeviceFactory5097(DeviceSetting.fromFile("device.ini"));
            table["dataFactory"] = new MeasuredDataFactory1();
            table["languageSetting"] = langSetting;
            table["settingFormFactory"] = new SettingFormFactory1();

            return table;
        }
    }

    //****************************************
    // 読み込みクラス
    //****************************************
    /// <summary>
    /// Unit5097の測定データを読み込む為のクラス
    /// </summary>
    class ReadDataFromFileCommand1 : Command
    {
        private string filename;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="filename"></param>
        public ReadDataFromFileCommand1(string filename)
        {
            this.filename = filename;
        }
        
        /// <summary>
        /// データヘッダを読み込む
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private MeasuredDataHeader ReadDataHeader(MeasuredDataReader reader)
        {
            // Header layout: two ints read with ReadLong, then 16, 8 and 8 bytes decoded as ASCII.
            // Zero bytes stay in these strings, unlike the comment handling in ReadDataParameter.
            int fileSize = reader.ReadLong();
            int parameterSize = reader.ReadLong();
            byte[] mes = reader.ReadBytes(16);
            byte[] progVer = reader.ReadBytes(8);
            byte[] progDate = reader.ReadBytes(8);

            return new MeasuredDataHeader(fileSize, parameterSize,
                System.Text.Encoding.ASCII.GetString(mes),
                System.Text.Encoding.ASCII.GetString(progVer),
                System.Text.Encoding.ASCII.GetString(progDate));
        }

        /// <summary>
        /// データパーツを読み込む
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        private MeasuredDataParameter ReadDataParameter(MeasuredDataReader reader)
        {
            // The leading count is read so that the following fields line up; it is not passed to
            // the MeasuredDataParameter constructor.
            int dataNum = reader.ReadLong();
            short window = reader.ReadShort();
            short dataType = reader.ReadShort();
            short correctType = reader.ReadShort();
            short year = reader.ReadShort();
            short month = reader.ReadShort();
            short date = reader.ReadShort();
            short hour = reader.ReadShort();
            short minute = reader.ReadShort();
            byte[] comments = reader.ReadBytes(64);

            // The comment field is 64 bytes and ends at the first zero byte, or uses all 64 if
            // there is none. Example: bytes 'A', 'B', 0 give "AB".
            int length = comments.Length;
            for (int i = 0; i < comments.Length; i++)
            {
                if (comments[i] == 0)
                {
                    length = i;
                    break;
                }
            }
            string comment = System.Text.Encoding.ASCII.GetString(comments, 0, length);

            double userCapa = reader.ReadDouble();
            double userRind = reader.ReadDouble();
            short rsorikind = reader.ReadShort();
            // sweepType and reserved1 are read only to step past them; the resolution layout is
            // chosen by sweepResolutionKind.
            short sweepType = reader.ReadShort();
            double startFreq = reader.ReadDouble();
            double stopFreq = reader.ReadDouble();
            short sweepResolutionKind = reader.ReadShort();
            short reserved1 = reader.ReadShort();
            MeasuredDataParameter.SweepResolution sweepResolution = ReadSweepResolution(sweepResolutionKind, reader);

            MeasuredDataParameter.IntegralType integral = ReadIntegralType(reader);
            MeasuredDataParameter.DelayType delay = ReadDelayType(reader);

            short lockinAmplifierRsDisplay = reader.ReadShort();
            short lockinAmplifierXsDisplay = reader.ReadShort();
            // Unlike the two shorts before them, these three display fields are read as ints
            // through ReadLong.
            int lockinAmplifierAmpDisplay = reader.ReadLong();
            int lockinAmplifierPhsDisplay = reader.ReadLong();
            int wvoltAmpDisplay = reader.ReadLong();

            return new MeasuredDataParameter(window, dataType, correctType, year, month, date, hour, minute, comment,
                userCapa, userRind, rsorikind, startFreq, stopFreq, sweepResolutionKind,
                sweepResolution, integral, delay,
                lockinAmplifierRsDisplay, lockinAmplifierXsDisplay, lockinAmplifierAmpDisplay, lockinAmplifierPhsDisplay,
                wvoltAmpDisplay);
        }

        private MeasuredDataParameter.DelayType ReadDelayType(MeasuredDataReader reader)
        {
            // Layout: the type and a reserved short come first. Type 0 is followed by a cycle
            // count and three reserved shorts, and type 1 by a double in seconds. Any other type
            // returns null without reading a value.
            short delaytype = reader.ReadShort();
            short reserved9 = reader.ReadShort();
            if (delaytype == 0) // cycle
            {
                short delaycycle = reader.ReadShort();
                short reserved10 = reader.ReadShort();
                short reserved11 = reader.ReadShort();
                short reserved12 = reader.ReadShort();
                return new MeasuredDataParameter.DelayTypeCycle(delaycycle);
            }
            else if (delaytype == 1)
            {
                double delaysec = reader.ReadDouble();
                return new MeasuredDataParameter.DelayTypeSecond(delaysec);
            }

            return null;
        }

        private MeasuredDataParameter.IntegralType ReadIntegralType(MeasuredDataReader reader)
        {
            // Same layout as the delay block: type 0 gives a cycle count plus three reserved
            // shorts, type 1 gives seconds as a double, and any other type returns null without
            // reading further.
            short integrationtype = reader.ReadShort();
            short reserved5 = reader.ReadShort();
            if (integrationtype == 0) // cycle
            {
                short integrationcycle = reader.ReadShort();
                short reserved6 = reader.ReadShort();
                short reserved7 = reader.ReadShort();
                short reserved8 = reader.ReadShort();
                return new MeasuredDataParameter.IntegralTypeCycle(integrationcycle);
            }
            else if (integrationtype == 1)
            {
                double integrationsec = reader.ReadDouble();
                return new MeasuredDataParameter.IntegralTypeSecond(integrationsec);
            }

            return null;
        }

        private MeasuredDataParameter.SweepResolution ReadSweepResolution(int sweepType, MeasuredDataReader reader)
        {
            // The kind comes from the caller, so no type short is read here. Kinds 0 to 2 read a
            // step count plus three reserved shorts, kind 3 reads hertz as a double, and anything
            // else reads nothing and returns null.
            if (sweepType == 0 || sweepType == 1 || sweepType == 2)
            {
                short sweepResolution = reader.ReadShort();
                short reserved2 = reader.ReadShort();
                short reserved3 = reader.ReadShort();
                short reserved4 = reader.ReadShort();
                return new MeasuredDataParameter.SweepResolutionSteps(sweepResolution, sweepType);
            }
            else if (sweepType == 3)
            {
                double hz = reader.ReadDouble();
                return new MeasuredDataParameter.SweepResolutionHertz(hz);
            }

            return null;
        }

        private MeasuredDataContent ReadDataContent(bool rawData, int dataNum, MeasuredDataReader reader)
        {
            if (rawData)
            {
                MeasuredDataContent.RawData[] datas = new MeasuredDataContent.RawData[dataNum];
                // The first record is read and then overwritten by the loop, so it is skipped. The
                // array holds the dataNum records after it, each a double, three floats and a
                // double.
                double frequency = reader.ReadDouble();
                float real = reader.ReadFloat();
                float imaginary = reader.ReadFloat();
                float secImaginary = reader.ReadFloat();
                double voltAmpValue = reader.ReadDouble();

                for (int i = 0; i < dataNum; i++)
                {
                    frequency = reader.ReadDouble();
                    real = reader.ReadFloat();
                    imaginary = reader.ReadFloat();
                    secImaginary = reader.ReadFloat();
                    voltAmpValue = reader.ReadDouble();
                    datas[i] = new MeasuredDataContent.RawData(frequency, real, imaginary, secImaginary, voltAmpValue);
                }
                return new MeasuredDataContentRaw(datas);
            }
            else
            {
                MeasuredDataContent.OperatedData[] datas = new MeasuredDataContent.OperatedData[dataNum];
                // As in the raw case, the first record is skipped; each of the dataNum following
                // records is a double and two floats.
                double frequency = reader.ReadDouble();
                float real = reader.ReadFloat();
                float imaginary = reader.ReadFloat();

                for (int i = 0; i < dataNum; i++)
                {
                    frequency = reader.ReadDouble();
                    real = reader.ReadFloat();
                    imaginary = reader.ReadFloat();
                    datas[i] = new MeasuredDataContent.OperatedData(frequency, real, imaginary);
                }
                return new MeasuredDataContentOperated(datas);
            }
        }

        /// <summary>
        /// コンソールアプリケーションの通常実行メソッド
        /// </summary>
        public System.Collections.Hashtable execute()
        {
            // Unit5097で出力したバイナリファイルを開いて読み込む
            using (MeasuredDataReader reader = new MeasuredDataReader(
                new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read)))
            {
                // The file is read sequentially, so the header, parameter and content reads must
                // stay in this order. DataType 0 selects raw records and any other value selects
                // operated records. The using block disposes the reader whether the table is
                // returned or an exception escapes.
                MeasuredDataHeader header = ReadDataHeader(reader);
                MeasuredDataParameter parameter = ReadDataParameter(reader);
                MeasuredDataContent content = ReadDataContent(parameter.DataType == 0, parameter.DataNum, reader);
                System.Collections.Hashtable table = new System.Collections.Hashtable();
                table["header"] = header;
                table["parameter"] = parameter;
                table["content"] = content;

                return table;
            }
        }

    }

    //****************************************
    // 5097専用のデバイスファクトリークラス
    //****************************************
    /// <summary>
    /// 5097専用のデバイスファクトリー
    /// </summary>
    class DeviceFactory5097 : DeviceFactoryBase
    {
        /// <summary>
        /// Chooses between the two product numbers. The constructor sets it to true.
        /// </summary>
        bool is5097;
        public override string VenderNo
        {
            get
            {
                // Fixed vendor number, the same for both product numbers.
                return "0x0D4A";
            }
        }
        public override string ProductNo
        {
            get
            {
                // "0x0A" while Is5097 is true, otherwise "0x0B".
                return is5097 ? "0x0A" : "0x0B";
            }
        }

        public DeviceFactory5097(DeviceSetting setting)
            : base(setting) 
        {
            is5097 = true;
        }

        public bool Is5097
        {
            get { return is5097; }
            // Changing this after construction changes what ProductNo returns from then on.
            set { is5097 = value; }
        }
    }
}
