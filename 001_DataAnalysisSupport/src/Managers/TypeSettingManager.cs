/*
 * Holds one shared choice of temperature and pressure display units plus a save directory, reads
 * and writes them as a small sectioned text file, and converts stored values into the chosen
 * units. GetInstance creates the single instance lazily. Its constructor and Open both call
 * Initialize, so Celsius, kgf/cm² and the csv folder under the application path stay in force
 * until a file overrides them. Open switches section on each bracketed header, and Save writes the
 * same three headers, each followed by one value line.
 */
using System;
using System.Text;
using System.IO;

namespace DataAnalysisSupport.Managers
{
    /// <summary>
    /// タイプ管理クラス
    /// </summary>
    public class TypeSettingManager
    {
        #region Constant

        /// <summary>
        /// 表示最大値
        /// </summary>
        private const double DISP_MAX_VALUE = 99999.999;

        /// <summary>
        /// 表示最小値
        /// </summary>
        private const double DISP_MIN_VALUE = -99999.999;

        /// <summary>
        /// 表示パターン
        /// </summary>
        public class DispPattern
        {
            /// <summary>
            /// その他
            /// </summary>
            public const int Other = 1000;
            /// <summary>
            /// 温度
            /// </summary>
            public const int Temperature = 1100;
            /// <summary>
            /// 温度差
            /// </summary>
            public const int DifferenceInTemperature = 1110;
            /// <summary>
            /// 圧力
            /// </summary>
            public const int Pressure = 1200;
            /// <summary>
            /// 圧力[MPa]
            /// </summary>
            public const int PressureMpa = 1201;
        }

        #endregion

        #region Field

        /// <summary>
        /// タイプ設定ファイル名
        /// </summary>
        private readonly string settingfile;

        /// <summary>
        /// インスタンス
        /// </summary>
        private static TypeSettingManager instance;

        /// <summary>
        /// 温度タイプ
        /// </summary>
        private TemperatureTypeEnum temperatureType;

        /// <summary>
        /// 圧力タイプ
        /// </summary>
        private PressureTypeEnum pressureType;

        #endregion

        #region Property

        /// <summary>
        /// ファイルパスを返却する
        /// </summary>
        public string FilePath
        {
            get
            {
                // The setting file is always looked up under the application path, not under
                // DirectoryPath, so changing the save directory does not move it.
                return Path.Combine(Program.ApplicationPath, this.settingfile);
            }
        }

        /// <summary>
        /// 温度タイプ
        /// </summary>
        private TemperatureTypeEnum TemperatureType
        {
            get { return this.temperatureType; }
            set { this.temperatureType = value; }
        }

        /// <summary>
        /// 圧力タイプ
        /// </summary>
        private PressureTypeEnum PressureType
        {
            get { return this.pressureType; }
            set { this.pressureType = value; }
        }

        /// <summary>
        /// 摂氏かどうか判定を返却する
        /// </summary>
        public bool IsCelsius
        {
            get
            {
                // The unit checks read private enums, so units can only change through the Set
                // methods or through Open.
                return (this.TemperatureType == TemperatureTypeEnum.Celsius);
            }
        }

        /// <summary>
        /// 華氏かどうか判定を返却する
        /// </summary>
        public bool IsFahrenheit
        {
            get
            {
                return (this.TemperatureType == TemperatureTypeEnum.Fahrenheit);
            }
        }

        /// <summary>
        /// 圧力[kgf/c㎡]かどうか判定を返却する
        /// </summary>
        public bool IsKilogramPerCm2
        {
            get
            {
                return (this.PressureType == PressureTypeEnum.KilogramPerCm2);
            }
        }

        /// <summary>
        /// 圧力[Psi]かどうか判定を返却する
        /// </summary>
        public bool IsPoundPerInch2
        {
            get
            {
                return (this.PressureType == PressureTypeEnum.PoundPerInch2);
            }
        }

        /// <summary>
        /// ファイル保存場所を返却する
        /// </summary>
        public string DirectoryPath
        {
            get
            {
                // The setter accepts any string without the Directory.Exists check that Open
                // applies, and Save writes the value out unchanged.
                return this.savepath;
            }
            set
            {
                this.savepath = value;
            }
        }

        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        private TypeSettingManager()
        {
            // savepath is set to empty first and then replaced by Initialize with the csv folder
            // under the application path.
            this.settingfile = "TypeSetting.dat";
            this.savepath = string.Empty;
            this.Initialize();
        }

        #region Public Method

        /// <summary>
        /// TypeSettingManagerクラスのインスタンスを取得する
        /// </summary>
        /// <returns>TypeSettingManagerクラスのインスタンス</returns>
        public static TypeSettingManager GetInstance()
        {
            // The first call builds the instance with defaults, and later calls return the same
            // object, so a unit change made anywhere is seen everywhere. Nothing is read from disk
            // here; loading saved settings takes a separate call to Open.
            if (instance == null)
            {
                instance = new TypeSettingManager();
            }

            return instance;
        }

        /// <summary>
        /// 初期化を行う
        /// </summary>
        public void Initialize()
        {
            // 温度変換形式
            this.SetCelsius();
            // 圧力変換形式
            this.SetKilogramPerCm2();
            // デフォルト保存場所
            this.savepath = Path.Combine(Program.ApplicationPath, @"csv");
        }

        /// <summary>
        /// 摂氏を設定する
        /// </summary>
        public void SetCelsius()
        {
            this.TemperatureType = TemperatureTypeEnum.Celsius;
        }

        /// <summary>
        /// 華氏を設定する
        /// </summary>
        public void SetFahrenheit()
        {
            this.TemperatureType = TemperatureTypeEnum.Fahrenheit;
        }

        /// <summary>
        /// 圧力[kgf/c㎡]を設定する
        /// </summary>
        public void SetKilogramPerCm2()
        {
            this.PressureType = PressureTypeEnum.KilogramPerCm2;
        }

        /// <summary>
        /// 圧力[Psi]を設定する
        /// </summary>
        public void SetPoundPerInch2()
        {
            this.PressureType = PressureTypeEnum.PoundPerInch2;
        }

        /// <summary>
        /// 表示単位に変換した値を返却する
        /// </summary>
        /// <param name="dispPattern">単位定義</param>
        /// <param name="value">元の値</param>
        /// <returns>表示単位に変換した値</returns>
        public double ConvertToDisplayValue(int dispPattern, double value)
        {
            // 返却データ
            double unitValue = value;

            // Only the four DispPattern values are converted. Other and any unknown code take the
            // default branch, which returns the input untouched and skips the clamp below.
            switch (dispPattern)
            {
                // 温度
                case DispPattern.Temperature:
                    if (this.IsFahrenheit)
                    {
                        // Converts Celsius to Fahrenheit, rounded to one decimal: 100 gives 212.0,
                        // and -40 gives -40.0.
                        unitValue = Math.Round((1.8 * value) + 32, 1);
                    }
                    break;
                // 温度差
                case DispPattern.DifferenceInTemperature:
                    if (this.IsFahrenheit)
                    {
                        // A temperature difference uses only the 9/5 scale with no 32 offset, so a
                        // difference of 10 becomes 18.0.
                        unitValue = Math.Round(value * 9 / 5, 1);
                    }
                    break;
                // 圧力
                case DispPattern.Pressure:
                    // 圧力[Psi]
                    if (this.IsPoundPerInch2)
                    {
                        // The value is divided by 0.4536, multiplied by 2.54 squared (6.4516) and
                        // rounded to two decimals, so 1 becomes about 14.22. With the kilogram
                        // unit selected, the value passes through as stored but is still clamped.
                        unitValue = Math.Round((value / 0.4536F) * Math.Pow(2.54, 2), 2);
                    }
                    break;
                // 圧力[Mpa]
                case DispPattern.PressureMpa:
                    // 圧力[MPa]
                    if (this.IsPoundPerInch2)
                    {
                        // The MPa pattern only multiplies by 145.038 and rounds to one decimal, so
                        // 1 becomes 145.0. With the kilogram unit selected, the value stays as
                        // stored.
                        unitValue = Math.Round(value * 145.038F, 1);
                    }
                    break;
                // その他は元の値のまま返却する
                default:
                    return value;
            }

            // 表示最小値よりも小さい場合は、表示最小値として扱う
            if (unitValue < TypeSettingManager.DISP_MIN_VALUE)
            {
                // Every known pattern is clamped to the range -99999.999 to 99999.999, whether or
                // not it was converted. For example, a Celsius temperature of 120000 returns
                // 99999.999 even though no conversion ran.
                return TypeSettingManager.DISP_MIN_VALUE;
            }

            // 表示最大値よりも大きい場合は、表示最大値として扱う
            if (TypeSettingManager.DISP_MAX_VALUE < unitValue)
            {
                return TypeSettingManager.DISP_MAX_VALUE;
            }

            return unitValue;
        }

        #endregion

        #region Section Name

        /// <summary>
        /// セクション名列挙体
        /// </summary>
        public enum SectionType
        {
            /// <summary>
            /// 未定
            /// </summary>
            None,
            /// <summary>
            /// 温度
            /// </summary>
            Temperature,
            /// <summary>
            /// 圧力
            /// </summary>
            Pressure,
            /// <summary>
            /// ファイル出力場所
            /// </summary>
            DirectoryPath
        }

        #endregion

        #region Temperture Type

        /// <summary>
        /// 温度タイプ列挙体
        /// </summary>
        private enum TemperatureTypeEnum
        {
            /// <summary>
            /// 摂氏
            /// </summary>
            Celsius,
            /// <summary>
            /// 華氏
            /// </summary>
            Fahrenheit
        }

        #endregion

        #region Pressure Type

        /// <summary>
        /// 圧力タイプ列挙体
        /// </summary>
        private enum PressureTypeEnum
        {
            /// <summary>
            /// 圧力[kgf/c㎡]
            /// </summary>
            KilogramPerCm2,
            /// <summary>
            /// 圧力[Psi]
            /// </summary>
            PoundPerInch2
        }

        #endregion

        /// <summary>
        /// データをファイル保存場所を返却する
        /// </summary>
        private string savepath;

        #region Method

        /// <summary>
        /// TypeSettingファイルを読込み、データを割り当てる
        /// </summary>
        /// <returns>読込み成功：true/読込み失敗：false</returns>
        public bool Open()
        {
            try
            {
                // 初期値をセットする
                this.Initialize();

                // target starts as None, so value lines before the first header fall through the
                // switch and are ignored.
                SectionType target = SectionType.None;
                // Initialize has already restored the defaults. If opening or reading the file
                // throws, the catch below logs it, and the defaults plus any lines already applied
                // stay in effect.
                using (FileManager fileManager = new FileManager(this.FilePath, FileMode.Open, FileAccess.Read))
                {
                    string line;
                    while (!fileManager.EndOfStream)
                    {
                        line = fileManager.ReadLine();
                        // Blank lines are skipped. Other lines must match a header exactly, such
                        // as [Temperature], [Pressure] or [DirectoryPath] as built from the
                        // SectionType names, with no trimming.
                        if (!string.IsNullOrEmpty(line))
                        {
                            // 読込み行が温度セクション名なら、温度タイプのデータを読み込み可能な状態にする
                            if (line == "[" + Enum.GetName(typeof(SectionType), SectionType.Temperature) + "]")
                            {
                                target = SectionType.Temperature;
                                // continue keeps the header line itself from being passed to a
                                // parser.
                                continue;
                            }

                            // 読込み行が圧力セクション名なら、圧力タイプのデータを読み込み可能な状態にする
                            if (line == "[" + Enum.GetName(typeof(SectionType), SectionType.Pressure) + "]")
                            {
                                target = SectionType.Pressure;
                                continue;
                            }
                            // 読込み行がディレクトリセクション名なら、保存場所のデータを読み込み可能な状態にする
                            if (line == "[" + Enum.GetName(typeof(SectionType), SectionType.DirectoryPath) + "]")
                            {
                                target = SectionType.DirectoryPath;
                                continue;
                            }

                            // 温度設定値をオブジェクトに割り当てる
                            switch (target)
                            {
                                case SectionType.Temperature:
                                    // Every line after a header is parsed until the next header,
                                    // so when a section has several valid values the last one
                                    // wins.
                                    this.AssignTemperatureType(line);
                                    break;
                                // 圧力設定値をオブジェクトに割り当てる
                                case SectionType.Pressure:
                                    this.AssignPressureType(line);
                                    break;
                                // 保存場所をオブジェクトに割り当てる
                                case SectionType.DirectoryPath:
                                    // A saved directory that does not exist is ignored, and the
                                    // csv default from Initialize is kept.
                                    if (Directory.Exists(line))
                                    {
                                        this.savepath = line;
                                    }
                                    break;
                            }
                        }
                    }
                    fileManager.Close();
                    // true is returned only after the whole file has been read.
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any failure is logged and reported as false instead of being thrown to the
                // caller.
                LogManager.Error(e);
                return false;
            }
        }

        /// <summary>
        /// 温度タイプをプロパティに割り当てる
        /// </summary>
        /// <param name="line">読み取りデータ</param>
        private void AssignTemperatureType(string line)
        {
            // 摂氏
            if (line == Enum.GetName(typeof(TemperatureTypeEnum), TemperatureTypeEnum.Celsius))
            {
                // Only the exact, case-sensitive names Celsius or Fahrenheit change the setting;
                // any other text leaves the current value.
                this.SetCelsius();
            }

            // 華氏
            if (line == Enum.GetName(typeof(TemperatureTypeEnum), TemperatureTypeEnum.Fahrenheit))
            {
                this.SetFahrenheit();
            }
        }

        /// <summary>
        /// 圧力タイプをプロパティに割り当てる
        /// </summary>
        /// <param name="line">読み取りデータ</param>
        private void AssignPressureType(string line)
        {
            // 圧力[kgf/c㎡]
            if (line == Enum.GetName(typeof(PressureTypeEnum), PressureTypeEnum.KilogramPerCm2))
            {
                // Follows the same rule as the temperature parser: only KilogramPerCm2 or
                // PoundPerInch2 are recognised, compared case-sensitively.
                this.SetKilogramPerCm2();
            }

            // 圧力[Psi]
            if (line == Enum.GetName(typeof(PressureTypeEnum), PressureTypeEnum.PoundPerInch2))
            {
                this.SetPoundPerInch2();
            }
        }

        /// <summary>
        /// 現在のタイプ設定プロパティの値を保存する
        /// </summary>
        public void Save()
        {
            try
            {
                // FileMode.Create replaces any existing file. The sections are written in the form
                // Open recognises, each header followed by a single value line.
                using (FileManager fileManager = new FileManager(this.FilePath, FileMode.Create, FileAccess.Write))
                {
                    this.WriteTemperatureSection(fileManager);
                    this.WritePressureSection(fileManager);
                    this.WriteDirectorySection(fileManager);
                    fileManager.Flush();
                }
            }
            catch (UnauthorizedAccessException ue)
            {
                // Errors are not rethrown. Each kind shows a modal dialog with its own code: 9008
                // for denied access, 9009 for I/O errors and 9010 for anything else. The in-memory
                // settings are left unchanged.
                new Forms.ExceptionMessageForm(9008, ue, Forms.MessageForm.Resource.GetString(Enum.GetName(typeof(Forms.MessageForm.MessageCode), Forms.MessageForm.MessageCode.E201))).ShowDialog();
            }
            catch (IOException io)
            {
                new Forms.ExceptionMessageForm(9009, io, Forms.MessageForm.Resource.GetString(Enum.GetName(typeof(Forms.MessageForm.MessageCode), Forms.MessageForm.MessageCode.E201))).ShowDialog();
            }
            catch (Exception exc)
            {
                new Forms.ExceptionMessageForm(9010, exc, Forms.MessageForm.Resource.GetString(Enum.GetName(typeof(Forms.MessageForm.MessageCode), Forms.MessageForm.MessageCode.C101))).ShowDialog();
            }
        }

        /// <summary>
        /// 温度セクションを書き込む
        /// </summary>
        /// <param name="fileManager">ファイル管理クラスのインスタンス</param>
        private void WriteTemperatureSection(FileManager fileManager)
        {
            fileManager.WriteLine("[" + Enum.GetName(typeof(SectionType), SectionType.Temperature) + "]");
            // The enum name written here is exactly the text AssignTemperatureType compares
            // against on the next Open.
            fileManager.WriteLine(Enum.GetName(typeof(TemperatureTypeEnum), this.TemperatureType));
        }    

        /// <summary>
        /// 圧力セクションを書き込む
        /// </summary>
        /// <param name="fileManager">ファイル管理クラスのインスタンス</param>
        private void WritePressureSection(FileManager fileManager)
        {
            fileManager.WriteLine("[" + Enum.GetName(typeof(SectionType), SectionType.Pressure) + "]");
            // The pressure enum name is written the same way, to be matched by AssignPressureType.
            fileManager.WriteLine(Enum.GetName(typeof(PressureTypeEnum), this.PressureType));
        }

        /// <summary>
        /// ディレクトリセクションを書き込む
        /// </summary>
        /// <param name="fileManager">ファイル管理クラスのインスタンス</param>
        private void WriteDirectorySection(FileManager fileManager)
        {
            fileManager.WriteLine("[" + Enum.GetName(typeof(SectionType), SectionType.DirectoryPath) + "]");
            // The path is written as it is, and the next Open takes it back only if that directory
            // exists at that time.
            fileManager.WriteLine(this.savepath);
        }
        #endregion
    }
}
