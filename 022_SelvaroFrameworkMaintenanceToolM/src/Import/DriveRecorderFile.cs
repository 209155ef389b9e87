/*
 * Reads a set of drive recorder files into three parser objects kept in a dictionary keyed by file
 * kind (data, inf or etc), where the names have the form data3.CSV. Each kind holds a stream of
 * binary command frames. ReadCommand cuts those frames into source address, destination address,
 * byte count and a hex string, skipping runs of 0xFF padding between them, and SplitCommands
 * groups the strings by source address. The data file is further split into operation cycles, each
 * starting at a clock monitor frame, and the inf file answers per-address lookups by response
 * prefix. LoadFiles must run before the DataFile, InfFile or EtcFile accessors are used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Selvaro.Framework.MaintenanceTool.MtNetLibrary.Command;

namespace Selvaro.Framework.MaintenanceTool.MtNetLibrary.Import
{
    /// <summary>ドライブレコーダーファイルクラス2015/09/03</summary>
    class DriveRecorderFile
    {
        #region プロパティ
        /// <summary>拡張子</summary>
        public static string Extension
        { get { return "CSV"; } }
        /// <summary>ドライブレコーダーファイル辞書</summary>
        private Dictionary<MTFileIdentifier , MTFile> MTFileDictionary { get; set; }
        /// <summary>MTデータファイル</summary>
        public DataMTFile DataFile
        { get { return (DataMTFile) MTFileDictionary[MTFileIdentifier.data]; } }
        /// <summary>MT情報ファイル</summary>
        public InfMTFile InfFile
        { get { return (InfMTFile) MTFileDictionary[MTFileIdentifier.inf]; } }
        /// <summary>MTその他ファイル</summary>
        public EtcMTFile EtcFile
        { get { return (EtcMTFile) MTFileDictionary[MTFileIdentifier.etc]; } }
        #endregion

        #region コンストラクタ
        /// <summary>
        /// The dictionary starts empty, so the DataFile, InfFile and EtcFile accessors throw
        /// KeyNotFoundException until LoadFiles has filled it.
        /// </summary>
        public DriveRecorderFile( )
        {
            MTFileDictionary = new Dictionary<MTFileIdentifier , MTFile>( );
        }
        #endregion

        #region メソッド
        /// <summary>ファイル名の生成</summary>
        /// <param name="identifier">MTファイル識別子</param>
        /// <param name="fileNo">ファイル番号</param>
        public static string CreateFileName( MTFileIdentifier identifier , int fileNo )
        {
            // Builds names such as data3.CSV from identifier data and number 3; GetFileInfo
            // accepts names of the same form.
            return string.Format( "{0}{1}.{2}" , identifier.ToString( ) , fileNo , Extension );
        }
        /// <summary>ドライブレコーダーファイルかどうか</summary>
        /// <param name="fileName">ファイル名</param>
        public static bool IsDriveRecorderFile( string fileName )
        {
            FileInfo info;
            // Only the name is checked against the pattern and the 0 to 100 number range; the file
            // itself is not opened.
            return GetFileInfo( fileName , out info );
        }
        /// <summary>ドライブレコーダーファイル情報の取得</summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="fileInfo">取得したファイル情報の格納先</param>
        /// <returns>true:成功 false:失敗</returns>
        public static bool GetFileInfo( string fileName , out FileInfo fileInfo )
        {
            // The pattern needs one of the three identifiers, optional digits and the CSV
            // extension, with nothing before or after; IgnoreCase lets DATA3.csv match as well.
            string pattern = "^(?<identifier>" + MTFileIdentifier.data + "|" + MTFileIdentifier.inf + "|" + MTFileIdentifier.etc
                                + @")(?<fileNo>\d*)\." + Extension + "$";
            // Both fields are set before any return, which meets the out rule for the struct and
            // leaves none and -1 on the early failure paths.
            fileInfo.FileNo = -1;
            fileInfo.Identifier = MTFileIdentifier.none;
            Match match = Regex.Match( fileName , pattern , RegexOptions.IgnoreCase );
            if( !match.Success )
            {
                return false;
            }
            try
            {
                // The digit group may be empty, as in data.CSV, or too long for an int; int.Parse
                // then throws and the catch returns false, so in practice a number is required.
                int fileNo = int.Parse( match.Groups["fileNo"].Value );
                // Numbers outside 0 to 100 are rejected, so data101.CSV fails while data100.CSV
                // passes.
                if( 0 > fileNo || 100 < fileNo )
                {
                    return false;
                }
                fileInfo.FileNo = fileNo;
                // Lowercasing is needed because the regex match ignores case but this Enum.Parse
                // call does not, and the enum members are lowercase.
                fileInfo.Identifier = (MTFileIdentifier) System.Enum.Parse( typeof( MTFileIdentifier ) , match.Groups["identifier"].Value.ToLower( ) );
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>MTファイルを読み取れるかどうか</summary>
        /// <param name="driveRecorderFilePathList">ファイルパス配列</param>
        public bool IsLoadable( List<string> driveRecorderFilePathList )
        {
            // Stays false unless an etc file in the list passes the version check, so a list
            // holding only data and inf files is not loadable.
            bool isOK = false;
            foreach( string filePath in driveRecorderFilePathList )
            {
                // Any missing path, or any file whose name part fails GetFileInfo, fails the whole
                // list at once.
                if( !File.Exists( filePath ) )
                {
                    return false;
                }
                FileInfo fileInfo;
                if( !GetFileInfo( Path.GetFileName( filePath ) , out fileInfo ) )
                {
                    return false;
                }
                // Only etc files are opened; data and inf files pass as soon as their names are
                // valid.
                switch( fileInfo.Identifier )
                {
                case MTFileIdentifier.etc:
                    using( BinaryReader reader = new BinaryReader( File.OpenRead( filePath ) ) )
                    {
                        try
                        {
                            byte majorVer = reader.ReadByte( );
                            byte minorVer = reader.ReadByte( );
                            // Accepts versions 1.0 and 1.1 from the first two bytes; a file
                            // shorter than two bytes throws in ReadByte, and the empty catch
                            // leaves isOK unchanged.
                            if( majorVer == 1 && minorVer <= 1 )
                            {
                                isOK = true;
                            }
                        }
                        catch
                        {
                        }
                    }
                    break;
                }
            }
            return isOK;
        }
        /// <summary>ドライブレコーダーファイルを読み込む</summary>
        /// <param name="driveRecorderFilePathList">ファイルパス配列</param>
        public bool LoadFiles( List<string> driveRecorderFilePathList )
        {
            // Each call discards earlier results and starts with fresh, empty objects, so the
            // accessors work even for kinds absent from the list.
            MTFileDictionary.Clear( );
            MTFileDictionary.Add( MTFileIdentifier.data , new DataMTFile( ) );
            MTFileDictionary.Add( MTFileIdentifier.inf , new InfMTFile( ) );
            MTFileDictionary.Add( MTFileIdentifier.etc , new EtcMTFile( ) );
            foreach( string filePath in driveRecorderFilePathList )
            {
                FileInfo fileInfo;
                if( !GetFileInfo( Path.GetFileName( filePath ) , out fileInfo ) )
                {
                    return false;
                }
                MTFile mtFile;
                // Every identifier GetFileInfo returns on success is a key here; a second file of
                // the same kind loads into the same object.
                if( !MTFileDictionary.TryGetValue( fileInfo.Identifier , out mtFile ) )
                {
                    return false;
                }
                // Loading stops at the first failing file and returns false, leaving earlier files
                // loaded and later ones untouched.
                if( !mtFile.LoadFile( filePath ) )
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region サブクラス
        /// <summary>MTファイルの抽象クラス</summary>
        public abstract class MTFile
        {
            #region 定数
            /// <summary>単位書き込みサイズ</summary>
            public const int UNIT_WRITE_SIZE = 512;
            /// <summary>パディングデータ</summary>
            public const byte UNIT_PADDING_DATA = 255;
            #endregion

            #region プロパティ
            /// <summary>ファイルパス</summary>
            protected string FilePath { get; set; }
            #endregion

            #region コンストラクタ
            /// <summary>
            /// FilePath stays empty until LoadFile sets it; DataMTFile reopens the file through
            /// this path in GetCycleData.
            /// </summary>
            public MTFile( )
            {
                FilePath = "";
            }
            #endregion

            #region メソッド
            /// <summary>MTファイルを読み込む</summary>
            /// <param name="filePath">ファイルパス</param>
            public abstract bool LoadFile( string filePath );
            /// <summary>指定位置よりコマンドを読み取る</summary>
            /// <param name="startIndex">開始インデックス</param>
            /// <param name="data">バイナリデータ</param>
            /// <param name="mtCommand">MTコマンド</param>
            public static int ReadCommand( int startIndex , byte[] data , out MtCommandModel mtCommand )
            {
                // Reads the full frame, including its hex command string.
                return ReadCommand( startIndex , data , false , out mtCommand );
            }
            /// <summary>指定位置よりコマンドを読み取る</summary>
            /// <param name="startIndex">開始インデックス</param>
            /// <param name="data">バイナリデータ</param>
            /// <param name="isInfoOnly">情報のみ取得するかどうか</param>
            /// <param name="mtCommand">MTコマンド</param>
            public static int ReadCommand( int startIndex , byte[] data , bool isInfoOnly , out MtCommandModel mtCommand )
            {
                // A frame is Sa, Da and byte count Bc in its first three bytes, followed by Bc
                // bytes whose first two form HdCmd; the return value is the number of bytes
                // consumed, the frame plus any 0xFF padding after it.
                mtCommand = new MtCommandModel( );
                int dataLen = data.Length - startIndex;
                // With four or fewer bytes left there is no room for a header plus HdCmd, so all
                // remaining bytes are consumed and the empty model with HdCmd 0 is returned; at
                // the very end of the buffer this returns 0.
                if( 4 >= dataLen )
                {
                    return dataLen;
                }
                mtCommand.Sa = data[startIndex];
                mtCommand.Da = data[startIndex + 1];
                int commandIndex = 0;
                // Two leading 0xFF bytes mark padding, not a frame: commandIndex stays 0 and the
                // loop below consumes the whole 0xFF run, at least these two bytes, returning an
                // empty model.
                if( 0xff == mtCommand.Sa && 0xff == mtCommand.Da )
                {
                    mtCommand = new MtCommandModel( );
                }
                else
                {
                    mtCommand.Bc = data[startIndex + (int) MtCommandModel.CommandIndex.BC];
                    // Example: bytes 01 02 03 AB CD EF FF FF 05 give Bc 3, commandIndex 6, HdCmd
                    // 0xABCD and Command ABCDEF, then two padding bytes, so 8 is returned.
                    commandIndex = 3 + mtCommand.Bc;
                    // A frame cut off by the end of the buffer consumes the rest of it; Sa, Da and
                    // Bc are set but HdCmd stays 0, so SplitCommands drops it.
                    if( dataLen < commandIndex )
                    {
                        return dataLen;
                    }
                    // HdCmd is read big-endian from the first two command bytes; the dataLen check
                    // above ensures both exist even when Bc is below 2.
                    mtCommand.HdCmd = ( data[startIndex + (int) MtCommandModel.CommandIndex.HD] << 8 )
                                    + data[startIndex + (int) MtCommandModel.CommandIndex.HD + 1];
                    // isInfoOnly skips building the string when only Sa, Da, Bc and HdCmd are
                    // needed, as in the cycle scan.
                    if( !isInfoOnly )
                    {
                        StringBuilder builder = new StringBuilder( );
                        for( int i = 0; i < mtCommand.Bc; i++ )
                        {
                            builder.Append( data[startIndex + 3 + i].ToString( "X2" ) );
                        }
                        // Command holds two uppercase hex digits per byte, such as ABCDEF, and the
                        // StartsWith lookups in InfMTFile match against this form.
                        mtCommand.Command = builder.ToString( ).ToUpper( );
                    }
                }
                int paddingLength = 0;
                // Counts the consecutive 0xFF bytes after the frame, up to the buffer end, so the
                // next read starts at a real frame.
                for( paddingLength = 0; paddingLength < ( dataLen - commandIndex ); paddingLength++ )
                {
                    if( UNIT_PADDING_DATA != data[startIndex + commandIndex + paddingLength] )
                    {
                        break;
                    }
                }
                return commandIndex + paddingLength;
            }
            /// <summary>コマンドを分割する</summary>
            /// <param name="data">バイナリデータ</param>
            public static Dictionary<int , List<string>> SplitCommands( byte[] data )
            {
                // Walks the buffer frame by frame; ReadCommand returns at least 1 while i is
                // inside the buffer, so the loop always ends.
                int i = 0;
                Dictionary<int , List<string>> commands = new Dictionary<int , List<string>>( );
                while( i < data.Length )
                {
                    MtCommandModel mtCommand;
                    i += ReadCommand( i , data , out mtCommand );
                    // Padding, truncated frames and short tails come back with HdCmd 0 and are
                    // skipped, as is a frame whose first two command bytes are both zero.
                    if( 0 == mtCommand.HdCmd )
                    {
                        continue;
                    }
                    // Commands are grouped by source address in file order; the keys are Sa byte
                    // values from 0 to 255.
                    if( !commands.ContainsKey( mtCommand.Sa ) )
                    {
                        commands.Add( mtCommand.Sa , new List<string>( ) );
                    }
                    commands[mtCommand.Sa].Add( mtCommand.Command );
                }
                return commands;
            }
            #endregion

            /// <summary>MTコマンドモデル</summary>
            public class MtCommandModel
            {
                /// <summary>
                /// Byte offsets within a frame: SA 0, DA 1, BC 2, HD 3, CMD 4.
                /// </summary>
                public enum CommandIndex
                {
                    SA,
                    DA,
                    BC,
                    HD,
                    CMD
                }
                public int Sa { get; set; }
                public int Da { get; set; }
                public int Bc { get; set; }
                /// <summary>
                /// HdCmd combines the first two command bytes into 0 to 65535; 0 means no usable
                /// frame.
                /// </summary>
                public int HdCmd { get; set; }
                public string Command { get; set; }

                /// <summary>
                /// HdCmd 0 and an empty Command are the no-frame state returned for padding and
                /// short input.
                /// </summary>
                public MtCommandModel( )
                {
                    Sa = 0;
                    Da = 0;
                    Bc = 0;
                    HdCmd = 0;
                    Command = "";
                }
            }
        }
        /// <summary>MTデータファイルクラス</summary>
        public class DataMTFile : MTFile
        {
            #region プロパティ
            /// <summary>運転サイクル数</summary>
            public int TotalCycle
            { get { return CycleInfoList.Count; } }
            /// <summary>運転サイクル開始日時</summary>
            public DateTime CycleStartDate { get; private set; }
            /// <summary>運転サイクル終了日時</summary>
            public DateTime CycleEndDate { get; private set; }
            /// <summary>運転サイクル情報リスト</summary>
            private List<OperationCycleInfo> CycleInfoList { get; set; }
            #endregion

            #region コンストラクタ
            public DataMTFile( )
                : base( )
            {
                // The cycle list is filled by SearchClockMon during LoadFile; TotalCycle is its
                // count.
                CycleInfoList = new List<OperationCycleInfo>( );
            }
            #endregion

            #region メソッド
            /// <summary>データファイルを読み込む</summary>
            /// <param name="filePath">ファイルパス</param>
            public override bool LoadFile( string filePath )
            {
                // The path is stored before the existence check so that later GetCycleData calls
                // reopen the same file.
                FilePath = filePath;
                if( !File.Exists( filePath ) )
                {
                    return false;
                }
                // Indexes the cycle offsets first; the start and end dates then come from parsing
                // the first and last cycle.
                SearchClockMon( );
                // A file with no clock monitor frames loads successfully with zero cycles, and
                // CycleStartDate and CycleEndDate are left unchanged.
                if( 0 == CycleInfoList.Count )
                {
                    return true;
                }
                OperationCycleData cycleData = default( OperationCycleData );
                if( !GetCycleData( 1 , out cycleData ) )
                {
                    return false;
                }
                CycleStartDate = cycleData.CycleDate;
                // With only one cycle, that cycle supplies both dates.
                if( !GetCycleData( CycleInfoList.Count , out cycleData ) )
                {
                    return false;
                }
                CycleEndDate = cycleData.CycleDate;
                return true;
            }
            /// <summary>時刻モニタの検索</summary>
            private void SearchClockMon( )
            {
                long startIndex = 0;
                // MnetRecieveCommands.ClockMon is a hex string; parsing it as base 16 gives the
                // integer that HdCmd is compared with.
                int commandHeader = System.Convert.ToInt32( MnetRecieveCommands.ClockMon , 16 );
                CycleInfoList.Clear( );
                // The file is read in 512 KiB chunks; a position inside a chunk plus the bytes of
                // the earlier chunks gives the absolute file offset.
                using( BinaryReader reader = new BinaryReader( File.OpenRead( FilePath ) ) )
                {
                    try
                    {
                        while( reader.BaseStream.Position < reader.BaseStream.Length )
                        {
                            int position = 0;
                            byte[] data = reader.ReadBytes( 512 * 1024 );
                            while( position < data.Length )
                            {
                                MtCommandModel mtCommand;
                                // isInfoOnly skips building the hex string, because only HdCmd and
                                // the length are needed here.
                                int commandLength = ReadCommand( position , data , true , out mtCommand );
                                // Zero comes back only when no bytes are left, which ends this
                                // chunk.
                                if( 0 == commandLength )
                                {
                                    break;
                                }
                                if( mtCommand.HdCmd == commandHeader )
                                {
                                    // Stores the absolute offset of the clock monitor frame and
                                    // its length including trailing padding; GetCycleData reads
                                    // both back.
                                    CycleInfoList.Add( new OperationCycleInfo( ) { CycleStartIndex = startIndex + position ,
                                                                                   ClockMonitorLen = commandLength } );
                                }
                                position += commandLength;
                            }
                            // Advancing by data.Length, the count actually read, keeps offsets
                            // right for a short final chunk.
                            startIndex += data.Length;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            /// <summary>運転サイクルデータの取得</summary>
            /// <param name="cycleNo">サイクル番号</param>
            /// <param name="cycleData">運転サイクルデータ</param>
            public bool GetCycleData( int cycleNo , out OperationCycleData cycleData )
            {
                cycleData = new OperationCycleData( );
                // Cycle numbers are 1-based, from 1 to TotalCycle; any other number fails with an
                // empty result.
                if( 1 > cycleNo || CycleInfoList.Count < cycleNo )
                {
                    return false;
                }
                cycleData.CycleNo = cycleNo;
                int index = cycleNo - 1;
                // System.IO.FileInfo is written in full because the nested FileInfo struct of
                // DriveRecorderFile hides it here.
                System.IO.FileInfo fileInfo = new System.IO.FileInfo( FilePath );
                // A cycle runs from its clock monitor frame to the byte before the next cycle's
                // frame, or to the last byte of the file. Example: cycles at offsets 0 and 100 in
                // a 250-byte file give end indexes 99 and 249.
                long cycleEndIndex = ( ( cycleNo == CycleInfoList.Count ) ? fileInfo.Length - 1: CycleInfoList[index + 1].CycleStartIndex - 1 );
                using( BinaryReader reader = new BinaryReader( File.OpenRead( FilePath ) ) )
                {
                    try
                    {
                        long startIndex = CycleInfoList[index].CycleStartIndex;
                        reader.BaseStream.Seek( startIndex , SeekOrigin.Begin );
                        // ClockMonitorLen was recorded during the scan, so exactly the clock frame
                        // and its padding are read here.
                        byte[] data = reader.ReadBytes( CycleInfoList[index].ClockMonitorLen );
                        MtCommandModel mtCommand;
                        // ReadCommand returns the clock frame length plus padding, which moves
                        // startIndex to the first operation frame; with ClockMonitorLen 10, cycle
                        // 1 above then reads 90 bytes, offsets 10 to 99.
                        startIndex += ReadCommand( 0 , data , out mtCommand );
                        cycleData.TimeMonitorCommand = mtCommand.Command;
                        cycleData.CycleDate = GetCycleDate( cycleData.TimeMonitorCommand );
                        long length = cycleEndIndex - startIndex + 1;
                        data = reader.ReadBytes( (int) length );
                        // The operation frames of the cycle are grouped by source address.
                        cycleData.OperationMonitorCommands = SplitCommands( data );
                    }
                    catch
                    {
                        // Any read or parse exception fails only this cycle; cycleData keeps
                        // whatever was set before the failure.
                        return false;
                    }
                }
                return true;
            }
            /// <summary>サイクル日時の取得</summary>
            /// <param name="timeMonitorCommand">時刻モニタコマンド</param>
            private DateTime GetCycleDate( string timeMonitorCommand )
            {
                DateTime time;
                int? day;
                // When the clock response can't be parsed, the cycle date falls back to 2000-01-01
                // 00:00:00.
                if( MnetCommandsAnalyzer.ClockMonRes( timeMonitorCommand , out time , out day ) != MnetCommandAnalyzerResult.OK )
                {
                    time = new DateTime( 2000 , 1 , 1 , 0 , 0 , 0 );
                }
                else if( day.HasValue )
                {
                    // When a day count is present, the time of day is placed on 2000-01-01 and the
                    // day count added, so day 3 at 12:34:56 gives 2000-01-04 12:34:56. Without a
                    // day count, the parsed time is returned as it is.
                    time = new DateTime( 2000 , 1 , 1 , time.Hour , time.Minute , time.Second );
                    time = time.AddDays( day.Value );
                }
                return time;
            }
            /// <summary>運転サイクルデータを列挙する</summary>
            public IEnumerable<OperationCycleData> EnumerateCycleData( )
            {
                // Evaluated lazily; each step reopens the file through GetCycleData, and cycles
                // that fail to read are skipped, so fewer than TotalCycle items may be yielded.
                for( int cycleNo = 1; cycleNo <= TotalCycle; cycleNo++ )
                {
                    OperationCycleData cycleData;
                    if( GetCycleData( cycleNo , out cycleData ) )
                    {
                        yield return cycleData;
                    }
                }
            }
            #endregion

            /// <summary>運転サイクル情報</summary>
            private class OperationCycleInfo
            {
                /// <summary>運転サイクル開始インデックス</summary>
                public long CycleStartIndex { get; set; }
                /// <summary>時刻モニタ命令長</summary>
                public int ClockMonitorLen { get; set; }

                public OperationCycleInfo( )
                {
                }
            }
            /// <summary>運転サイクルデータ</summary>
            public class OperationCycleData
            {
                /// <summary>サイクル番号</summary>
                public int CycleNo { get; set; }
                /// <summary>サイクル日時</summary>
                public DateTime CycleDate { get; set; }
                /// <summary>時刻モニタコマンド</summary>
                public string TimeMonitorCommand { get; set; }
                /// <summary>運転モニタコマンド辞書</summary>
                public Dictionary<int , List<string>> OperationMonitorCommands { get; set; }

                /// <summary>
                /// OperationMonitorCommands starts empty, so a cycle that fails to read still
                /// carries a usable dictionary.
                /// </summary>
                public OperationCycleData( )
                {
                    CycleDate = new DateTime( );
                    OperationMonitorCommands = new Dictionary<int , List<string>>( );
                }
            }
        }
        /// <summary>MT情報ファイルクラス</summary>
        public class InfMTFile : MTFile
        {
            #region プロパティ
            /// <summary>ユニット受信コマンド辞書</summary>
            public Dictionary<int , List<string>> ReceiveCommands { get; private set; }
            /// <summary>監視アドレスリスト</summary>
            public IEnumerable<int> MonitorAddress { get; private set; } = new int[0];
            #endregion

            #region コンストラクタ
            public InfMTFile( )
                : base( )
            {
                // Empty until LoadFile runs, so lookups made before loading find no address.
                ReceiveCommands = new Dictionary<int , List<string>>( );
            }
            #endregion

            #region メソッド
            /// <summary>MT情報ファイルの読み込み</summary>
            /// <param name="filePath">ファイルパス</param>
            public override bool LoadFile( string filePath )
            {
                FilePath = filePath;
                if( !File.Exists( filePath ) )
                {
                    return false;
                }
                using( BinaryReader reader = new BinaryReader( File.OpenRead( filePath ) ) )
                {
                    try
                    {
                        // Reads the whole file at once and groups its frames by source address.
                        byte[] data = reader.ReadBytes( (int) reader.BaseStream.Length );
                        ReceiveCommands = SplitCommands( data );
                        // MonitorAddress becomes the sorted list of source addresses that sent at
                        // least one command starting with the UnitAtrMon prefix.
                        MonitorAddress = ReceiveCommands.Where( x => x.Value.Any( y => y.StartsWith( MnetRecieveCommands.UnitAtrMon ) ) )
                                                        .Select( x => x.Key )
                                                        .Distinct( )
                                                        .OrderBy( x => x )
                                                        .ToArray( );
                    }
                    catch
                    {
                        return false;
                    }
                }
                return true;
            }
            /// <summary>ユニット属性モニタ応答コマンドの取得</summary>
            /// <param name="address">アドレス</param>
            /// <param name="unitAtrInfo">ユニット属性情報</param>
            public bool GetUnitAtrMonRes( int address , out UnitAtrInfo unitAtrInfo )
            {
                unitAtrInfo = new UnitAtrInfo( );
                // Uses the first stored response from this address that starts with the UnitAtrMon
                // prefix.
                string receiveCommand = GetCommand( address , MnetRecieveCommands.UnitAtrMon );
                if( string.IsNullOrEmpty( receiveCommand ) )
                {
                    return false;
                }
                try
                {
                    // Success depends on the analyzer result; an exception from the analyzer
                    // becomes false.
                    return ( MnetCommandsAnalyzer.UnitAtrMonRes( receiveCommand , out unitAtrInfo ) == MnetCommandAnalyzerResult.OK );
                }
                catch
                {
                    return false;
                }
            }
            /// <summary>型式モニタ応答の取得</summary>
            /// <param name="unitAttr">ユニット属性コード</param>
            /// <param name="typeCode">型式コード</param>
            /// <param name="swVer">ソフトウェアVer</param>
            /// <param name="subSwVer">サブソフトウェアVer</param>
            /// <param name="capacity">容量</param>
            /// <param name="mSpec">M仕様</param>
            /// <param name="unitType">ユニット型名</param>
            /// <returns>true:成功 false:失敗</returns>
            public bool GetTypeMonRes( UnitAttribute unitAttr , out int typeCode , out string swVer , out string subSwVer
                                      , out int capacity , out int mSpec , out string unitType )
            {
                // Called first with an empty command so that the out values are filled by the
                // analyzer; those values are what the caller gets when no stored response matches.
                MnetCommandsAnalyzer.TypeMonRes( "" , unitAttr , out typeCode , out swVer , out subSwVer , out capacity , out mSpec , out unitType );
                string receiveCommand = GetCommand( unitAttr.Address , MnetRecieveCommands.TypeMonRes );
                if( string.IsNullOrEmpty( receiveCommand ) )
                {
                    return false;
                }
                try
                {
                    // Parses the stored response; here success only means that no exception was
                    // thrown, with no result code checked.
                    MnetCommandsAnalyzer.TypeMonRes( receiveCommand , unitAttr , out typeCode , out swVer , out subSwVer
                                           , out capacity , out mSpec , out unitType );
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            /// <summary>グループNOモニタ応答の取得</summary>
            /// <param name="address">アドレス</param>
            /// <param name="groupNo">グループ番号</param>
            public bool GetGroupMonRes( int address , out int groupNo )
            {
                // 999 is the value returned when this address has no stored group response.
                groupNo = 999;
                string receiveCommand = GetCommand( address , MnetRecieveCommands.GroupMonRes );
                if( string.IsNullOrEmpty( receiveCommand ) )
                {
                    return false;
                }
                try
                {
                    MnetCommandsAnalyzer.GroupMonRes( receiveCommand , out groupNo );
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            /// <summary>分岐NOモニタ応答の取得</summary>
            /// <param name="address">アドレス</param>
            /// <param name="bunkiNo">分岐番号</param>
            public bool GetBunkiMonRes( int address , out int bunkiNo )
            {
                // 999 is the value returned when this address has no stored branch response.
                bunkiNo = 999;
                string receiveCommand = GetCommand( address , MnetRecieveCommands.BunkiMonRes );
                if( string.IsNullOrEmpty( receiveCommand ) )
                {
                    return false;
                }
                try
                {
                    MnetCommandsAnalyzer.BunkiMonRes( receiveCommand , out bunkiNo );
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            /// <summary>ユニット型名インフモニタ応答の取得</summary>
            /// <param name="address">アドレス</param>
            /// <param name="unitTypeInfoName">ユニット型名インフ</param>
            /// <param name="writeSts">書込み状態</param>
            public bool GetUnitTypeInfMonRes( int address , out string unitTypeInfoName , out UnitIdFunc_WriteSts writeSts )
            {
                unitTypeInfoName = "";
                writeSts = UnitIdFunc_WriteSts.No;
                // Collects every matching response from the address, not just the first, because
                // the analyzer takes the whole list.
                List<string> receiveCommands = GetCommands( address , MnetRecieveCommands.UnitTypeInfMonRes );
                if( 0 == receiveCommands.Count )
                {
                    return false;
                }
                try
                {
                    return MnetCommandsAnalyzer.UnitTypeInfMonRes( receiveCommands , out unitTypeInfoName , out writeSts );
                }
                catch
                {
                    return false;
                }
            }
            /// <summary>製番インフモニタ応答の取得</summary>
            /// <param name="address">アドレス</param>
            /// <param name="serialNumber">製番</param>
            /// <param name="writeSts">書込み状態</param>
            public bool GetSerialNumberInfMonRes( int address , out string serialNumber , out UnitIdFunc_WriteSts writeSts )
            {
                serialNumber = "";
                writeSts = UnitIdFunc_WriteSts.No;
                // Follows the same pattern as the unit type lookup, matching SerialNumberMonRes
                // responses.
                List<string> receiveCommands = GetCommands( address , MnetRecieveCommands.SerialNumberMonRes );
                if( 0 == receiveCommands.Count )
                {
                    return false;
                }
                try
                {
                    return MnetCommandsAnalyzer.SerialNumberInfMonRes( receiveCommands , out serialNumber , out writeSts );
                }
                catch
                {
                    return false;
                }
            }
            /// <summary>容量モニタ応答の取得</summary>
            /// <param name="address">アドレス</param>
            /// <param name="attributeCode">属性コード</param>
            /// <param name="factoryPlaceCode">工場コード</param>
            /// <param name="unitType">ユニット型名</param>
            /// <param name="capacity">容量</param>
            public bool GetCapacityMonRes( int address , int attributeCode , int factoryPlaceCode , string unitType
                                          , out int capacity )
            {
                // 999 is the value returned when this address has no stored capacity response.
                capacity = 999;
                string receiveCommands = GetCommand( address , MnetRecieveCommands.CapacityMonRes );
                if( string.IsNullOrEmpty( receiveCommands ) )
                {
                    return false;
                }
                try
                {
                    MnetCommandsAnalyzer.CapacityMonRes( receiveCommands , attributeCode , factoryPlaceCode , unitType
                                               , out capacity );
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            /// <summary>機能識別モニタ応答の取得</summary>
            /// <param name="address">アドレス</param>
            /// <param name="attributeCode">ユニット属性コード</param>
            /// <param name="functionIdentifyModel">機能識別モデル</param>
            public bool GetFunctionIdentifyMonRes( int address , int attributeCode , int kisyuCode , int typeCode
                                          , out MnetCommandsAnalyzer.FunctionIdentifyMonResModel functionIdentifyModel )
            {
                functionIdentifyModel = new MnetCommandsAnalyzer.FunctionIdentifyMonResModel( );
                string receiveCommands = GetCommand( address , MnetRecieveCommands.FunctionIdentifyMonitorRes );
                if( string.IsNullOrEmpty( receiveCommands ) )
                {
                    return false;
                }
                try
                {
                    // Always parses as the MnConverter connection type; success requires an OK
                    // analyzer result.
                    return ( MnetCommandsAnalyzer.FunctionIdentifyMonRes( receiveCommands , attributeCode , kisyuCode , typeCode
                                           , OperateMode.ConnectDeviceType.MnConverter , out functionIdentifyModel )
                             == MnetCommandAnalyzerResult.OK );
                }
                catch
                {
                    return false;
                }
            }
            /// <summary>コマンドを取得する</summary>
            /// <param name="address">アドレス</param>
            /// <param name="resCommand">応答コマンド</param>
            public List<string> GetCommands( int address , string resCommand )
            {
                // An unknown address gives an empty list, never null.
                if( !ReceiveCommands.ContainsKey( address ) )
                {
                    return new List<string>( );
                }
                // Matches by prefix on the uppercase hex strings in file order, skipping null or
                // empty entries.
                return ReceiveCommands[address].FindAll( x => !string.IsNullOrEmpty( x ) && x.StartsWith( resCommand ) );
            }
            /// <summary>コマンドを取得する</summary>
            /// <param name="address">アドレス</param>
            /// <param name="resCommand">応答コマンド</param>
            public string GetCommand( int address , string resCommand )
            {
                // Returns null both for an unknown address and when no response from that address
                // starts with resCommand, which is why callers test IsNullOrEmpty.
                if( !ReceiveCommands.ContainsKey( address ) )
                {
                    return null;
                }
                return ReceiveCommands[address].Find( x => !string.IsNullOrEmpty( x ) && x.StartsWith( resCommand ) );
            }
            #endregion

        }
        /// <summary>MTその他ファイルクラス</summary>
        public class EtcMTFile : MTFile
        {
            #region プロパティ
            /// <summary>
            /// Set in LoadFile to the first source address among the received commands, or null
            /// when there are none.
            /// </summary>
            public int? SelfAddress { get; private set; }

            /// <summary>メジャーバージョン</summary>
            public int MajorVersion { get; private set; }
            /// <summary>マイナーバージョン</summary>
            public int MinorVersion { get; private set; }
            /// <summary>モニタサイクル</summary>
            public int MonitorCycle { get; private set; }
            /// <summary>Etcファイルサイズ（バージョン1.1から）</summary>
            public long EtcFileSize { get; private set; }
            /// <summary>Infファイルサイズ（バージョン1.1から）</summary>
            public long InfFileSize { get; private set; }
            /// <summary>Dataファイルサイズ（バージョン1.1から）</summary>
            public long DataFileSize { get; set; }
            /// <summary>監視アドレスリスト</summary>
            public List<int> MonitorAddress { get; private set; }
            /// <summary>ユニット受信コマンド辞書</summary>
            public Dictionary<int , List<string>> ReceiveCommands { get; private set; }
            #endregion

            #region コンストラクタ
            public EtcMTFile( )
                : base( )
            {
                // Both start empty; LoadFile appends addresses to MonitorAddress and replaces
                // ReceiveCommands.
                MonitorAddress = new List<int>( );
                ReceiveCommands = new Dictionary<int , List<string>>( );
            }
            #endregion

            #region メソッド
            /// <summary>MT実機データ入れ子ファイルバージョンかどうかの判定</summary>
            /// <param name="major">メジャーバージョン</param>
            /// <param name="minor">マイナーバージョン</param>
            public static bool IsPackagedFileVersion( int major , int minor )
            {
                // Only version 1.1 carries the three size fields; in a 1.0 file the monitor cycle
                // byte follows the version bytes directly.
                if( 1 == major && 1 == minor )
                {
                    return true;
                }
                return false;
            }
            /// <summary>Etcファイルの読み込み</summary>
            /// <param name="filePath">ファイルパス</param>
            public override bool LoadFile( string filePath )
            {
                FilePath = filePath;
                if( !File.Exists( filePath ) )
                {
                    return false;
                }
                using( BinaryReader reader = new BinaryReader( File.OpenRead( filePath ) ) )
                {
                    try
                    {
                        // Layout: major and minor version bytes, three 4-byte sizes for version
                        // 1.1 only, one monitor cycle byte, monitor addresses ended by 0xFF, then
                        // command frames.
                        MajorVersion = reader.ReadByte( );
                        MinorVersion = reader.ReadByte( );
                        if( IsPackagedFileVersion( MajorVersion , MinorVersion ) )
                        {
                            // Each size is read as an unsigned 32-bit value by BitConverter in the
                            // machine's byte order and kept as a long.
                            EtcFileSize = System.BitConverter.ToUInt32( reader.ReadBytes( 4 ) , 0 );
                            InfFileSize = System.BitConverter.ToUInt32( reader.ReadBytes( 4 ) , 0 );
                            DataFileSize = System.BitConverter.ToUInt32( reader.ReadBytes( 4 ) , 0 );
                        }
                        MonitorCycle = reader.ReadByte( );
                        // Addresses are read one byte each until 0xFF or the end of the file; the
                        // 0xFF itself is consumed.
                        while( reader.BaseStream.Position < reader.BaseStream.Length )
                        {
                            byte address = reader.ReadByte( );
                            if( 0xff == address )
                            {
                                break;
                            }
                            MonitorAddress.Add( address );
                        }
                        // For 1.1 files EtcFileSize is used as the end offset of the command
                        // section, so bytes after it are not split, while older files are read to
                        // the end. A size below the current position gives a negative count,
                        // ReadBytes throws, and the catch returns false.
                        long endIndex = IsPackagedFileVersion( MajorVersion , MinorVersion ) ? (long) EtcFileSize : reader.BaseStream.Length;
                        byte[] data = reader.ReadBytes( (int) ( endIndex - reader.BaseStream.Position ) );
                        ReceiveCommands = SplitCommands( data );

                        // Reset first, so a file without commands leaves SelfAddress null.
                        SelfAddress = null;
                        if( 0 < ReceiveCommands.Keys.Count )
                        {
                            // Takes the first key that the dictionary's key collection yields.
                            int[] address = new int[ReceiveCommands.Keys.Count];
                            ReceiveCommands.Keys.CopyTo( address , 0 );
                            SelfAddress = address[0];
                        }
                    }
                    catch
                    {
                        return false;
                    }
                }
                return true;
            }
            #endregion
        }

        /// <summary>MTファイルの列挙型</summary>
        public enum MTFileIdentifier
        {
            /// <summary>
            /// none is only the failure value from GetFileInfo, and Count never comes out of a
            /// successful match because the pattern lists only data, inf and etc.
            /// </summary>
            none = -1 ,
            /// <summary>データファイル</summary>
            data ,
            /// <summary>情報ファイル</summary>
            inf ,
            /// <summary>その他のファイル</summary>
            etc ,
            /// <summary>列挙数</summary>
            Count
        }
        /// <summary>ファイル情報</summary>
        public struct FileInfo
        {
            /// <summary>ファイル識別子</summary>
            public MTFileIdentifier Identifier;
            /// <summary>ファイル番号</summary>
            public int FileNo;
        }
        #endregion

    }
}
