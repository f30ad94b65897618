/*
 * Holds the application's non-visual core: the tray icon and its menu, the alarm timer, and the
 * ADO tables for settings, clocks and alarms, which are stored in Database.mdb beside the
 * executable. DataModuleCreate must run first: it halts if another instance was restored, opens
 * the connection and all four tables, and seeds OldTime. MakeClockList then builds one clock frame
 * per Clocks row into ClockList, which does not own them. SortClocks, MoveUp, MoveDown,
 * RemoveClock and SaveClock keep each frame's Position, its list index and its Clocks row in step,
 * and ArrangeClocks lays the frames out. AlarmTimerTimer scans AlarmSystem once per new minute and
 * opens a message window for each due alarm.
 */
namespace ConfigModule_Pas {
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Security.Permissions;
    using Microsoft.Win32;
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using Borland.Vcl.Units;
    using Borland.Vcl;
    
    
    [Borland.Delphi.TUnitNameAttribute(@"ConfigModule_Pas")]
    public partial class TConfigModule : Borland.Vcl.TDataModule {
        
        public Borland.Vcl.TTrayIcon TrayIcon;
        
        public Borland.Vcl.TPopupMenu TryMenu;
        
        public Borland.Vcl.TMenuItem AddNewClock1;
        
        public Borland.Vcl.TMenuItem ShowHide1;
        
        public Borland.Vcl.TMenuItem N1;
        
        public Borland.Vcl.TMenuItem GotoWeb1;
        
        public Borland.Vcl.TMenuItem N2;
        
        public Borland.Vcl.TMenuItem Settings1;
        
        public Borland.Vcl.TMenuItem About1;
        
        public Borland.Vcl.TMenuItem Exit1;
        
        public Borland.Vcl.TMenuItem N3;
        
        public Borland.Vcl.TMenuItem Alarms1;
        
        public Borland.Vcl.TTimer AlarmTimer;
        
        public Borland.Vcl.TADOConnection ADOConnection1;
        
        public Borland.Vcl.TADOTable Config;
        
        public Borland.Vcl.TIntegerField ConfigAlphaValue;
        
        public Borland.Vcl.TIntegerField ConfigBackGroundColor;
        
        public Borland.Vcl.TBooleanField ConfigdbBackGroundTransparent;
        
        public Borland.Vcl.TBooleanField ConfigShowOnOpen;
        
        public Borland.Vcl.TBooleanField ConfigShowOnStartup;
        
        public Borland.Vcl.TADOTable Clocks;
        
        public Borland.Vcl.TAutoIncField ClocksID;
        
        public Borland.Vcl.TWideStringField ClocksTimeZone;
        
        public Borland.Vcl.TWideStringField ClocksDisplayName;
        
        public Borland.Vcl.TWideStringField ClocksDateFormat;
        
        public Borland.Vcl.TWideStringField ClocksTimeFormat;
        
        public Borland.Vcl.TBooleanField ClocksLongDate;
        
        public Borland.Vcl.TBooleanField ClocksSystemTime;
        
        public Borland.Vcl.TBooleanField ClocksdbDisplayTimeZone;
        
        public Borland.Vcl.TIntegerField ClocksdbClockUpdateDelay;
        
        public Borland.Vcl.TIntegerField ClocksPosition;
        
        public Borland.Vcl.TIntegerField ClocksdbClockMode;
        
        public Borland.Vcl.TADOTable Alarms;
        
        public Borland.Vcl.TAutoIncField AlarmsID;
        
        public Borland.Vcl.TADOTable AlarmSystem;
        
        public Borland.Vcl.TAutoIncField AlarmSystemID;
        
        public Borland.Vcl.TMemoField AlarmSystemdbName;
        
        public Borland.Vcl.TWideStringField AlarmSystemdbSoundFile;
        
        public Borland.Vcl.TDateTimeField AlarmSystemdbStartDate;
        
        public Borland.Vcl.TDateTimeField AlarmSystemdbEndDate;
        
        public Borland.Vcl.TDateTimeField AlarmSystemdbTime;
        
        public Borland.Vcl.TIntegerField AlarmSystemdbRepeatMode;
        
        public Borland.Vcl.TBooleanField AlarmSystemdbMonday;
        
        public Borland.Vcl.TBooleanField AlarmSystemdbTuesday;
        
        public Borland.Vcl.TBooleanField AlarmSystemdbWednesday;
        
        public Borland.Vcl.TBooleanField AlarmSystemdbThursday;
        
        public Borland.Vcl.TBooleanField AlarmSystemdbFriday;
        
        public Borland.Vcl.TBooleanField AlarmSystemdbSataday;
        
        public Borland.Vcl.TBooleanField AlarmSystemdbSunday;
        
        public Borland.Vcl.TDateTimeField AlarmSystemdbLastRun;
        
        public NorteNix.LANVATO.NoneVis.TFolderManager FolderManager;
        
        public NorteNix.LANVATO.NoneVis.TApplicationInstance ApplicationInstance;
        
        /// <summary>
        /// Minute of the last alarm scan, with seconds cut to zero; the timer compares against it
        /// so each minute is scanned only once.
        /// </summary>
        internal Borland.Delphi.TDateTime OldTime;
        
        /// <summary>
        /// Clock frames in display order; created in DataModuleCreate with OwnsObjects false, so
        /// deleting entries or freeing the list never frees the frames.
        /// </summary>
        public Borland.Vcl.TObjectList ClockList;
        
        public TConfigModule(global::System.ComponentModel.Component AOwner) : base(AOwner) {
        }
        
        public void DataModuleCreate(object Sender) {
            // If another running instance was restored, the process halts with code 0 before
            // anything else is touched.
            if (ApplicationInstance.RestoreIfRunning()) {
                Borland.Delphi.Units.System.Halt(0);
            }
            // Takes the executable's folder and makes sure it ends with a backslash, then makes it
            // the current directory before FolderManager.MakeDirTree runs.
            string AppDir = Borland.Vcl.Units.SysUtils.ExtractFileDir(Borland.Vcl.Units.Forms.Application.ExeName);
            if ((AppDir[AppDir.Length - 1] != '\\')) {
                AppDir = string.Concat(AppDir, "\\");
            }
            Borland.Delphi.Units.System.ChDir(AppDir);
            FolderManager.MakeDirTree();
            ClockList = new Borland.Vcl.TObjectList(false);
            // The connection is closed before its ConnectionString is replaced, because ADO does
            // not allow changing it on an open connection. It is reopened before the tables, which
            // need it.
            ADOConnection1.Connected = false;
            AppDir = Borland.Vcl.Units.SysUtils.ExtractFileDir(Borland.Vcl.Units.Forms.Application.ExeName);
            if ((AppDir[AppDir.Length - 1] != '\\')) {
                AppDir = string.Concat(AppDir, "\\");
            }
            // The database is the Database.mdb file in the executable's folder, opened through the
            // Jet OLE DB provider.
            ADOConnection1.ConnectionString = string.Concat("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=\"", AppDir, @"Database.mdb", "\";Persist Security Info=False");
            ADOConnection1.Connected = true;
            Config.Active = true;
            Clocks.Active = true;
            Alarms.Active = true;
            AlarmSystem.Active = true;
            {
                // Seeds OldTime with the current minute, seconds and milliseconds zeroed, so timer
                // ticks within the starting minute do not scan alarms; e.g. a start at 08:14:37
                // stores 08:14:00.
                Borland.Delphi.TDateTime Current = Borland.Vcl.Units.SysUtils.Now();
                ushort Hour = 0, Min = 0, Sec = 0, MSec = 0;
                Borland.Vcl.Units.SysUtils.DecodeTime(Current, ref Hour, ref Min, ref Sec, ref MSec);
                Borland.Delphi.TDateTime CurrentMinute = Borland.Vcl.Units.SysUtils.EncodeTime(Hour, Min, ((ushort)(0)), ((ushort)(0)));
                OldTime = CurrentMinute;
            }
        }
        
        public void ConfigAlphaValueChange(Borland.Vcl.TField Sender) {
            // Field change handler: any alpha value outside 0 to 255 is replaced by 255, so 300
            // and -1 both end up as 255.
            if (((Sender.AsInteger < 0)) || ((Sender.AsInteger > 255))) {
                Sender.Value = ((byte)(255));
            }
        }
        
        public void ShowHide1Click(object Sender) {
            // Toggles the display form. Only when it becomes visible is it brought to the front,
            // focused if it can take focus, and ShowAni called on each clock frame, from the last
            // in ClockList to the first.
            Form.Units.Display.DisplayForm.Visible = !Form.Units.Display.DisplayForm.Visible;
            if (Form.Units.Display.DisplayForm.Visible) {
                Form.Units.Display.DisplayForm.BringToFront();
                if (Form.Units.Display.DisplayForm.CanFocus()) {
                    Form.Units.Display.DisplayForm.SetFocus();
                }
                {
                    // Start repeat
                    int ctr1 = (ClockList.Count - 1);
                    // Skipped when ClockList is empty, since ctr1 then starts at -1.
                    if ((ctr1 >= 0)) {
                        do {
                            ((Frame.TClockFrame)(ClockList[ctr1])).ShowAni();
                            ctr1 = (ctr1 - 1);
                        } while (!(ctr1 == -1));
                    }
                    // End repeat
                }
            }
        }
        
        public void GotoWeb1Click(object Sender) {
            // Asks the shell to open a fixed web address with its default handler.
            Borland.Vcl.Units.ShellAPI.ShellExecute(Borland.Vcl.Units.Forms.Application.Handle, @"open", @"https://downloads.example/clock/", @"", @"", 1);
        }
        
        public void Settings1Click(object Sender) {
            Form.Units.Main.MainDisplay.Show();
        }
        
        public void About1Click(object Sender) {
            About.Units.About.AboutForm.Show();
        }
        
        public void Exit1Click(object Sender) {
            Borland.Delphi.Units.System.Halt(0);
        }
        
        public void AddNewClock1Click(object Sender) {
            // The frame is created with no owner and parked hidden on the display form's clock
            // panel. Its Position is the index ClockList.Add returns, the count before adding, so
            // with three clocks the new one gets 3 and sorts last.
            Frame.TClockFrame NewClock = new Frame.TClockFrame(null);
            try {
                NewClock.Position = ClockList.Add(NewClock);
                // NewClock tells SaveClock and UpdateDatabasePosition to insert a Clocks row
                // rather than locate an existing one.
                NewClock.NewClock = true;
                NewClock.Visible = false;
                NewClock.Parent = Form.Units.Display.DisplayForm.ClockListDisplay;
                // The options view takes over from here; nothing is written to the database in
                // this handler.
                NewClock.ShowOptions(null);
            }
            finally {
            }
        }
        
        public void DataModuleDestroy(object Sender) {
            // Frees only the list object, since it does not own the frames.
            ClockList.Free();
            TrayIcon.Visible = false;
        }
        
        public void ConfigAfterPost(Borland.Vcl.TDataSet DataSet) {
            // Runs after a Config row is posted and pushes its alpha value, background colour and
            // transparency onto the display form. The background colour doubles as the transparent
            // colour key.
            Form.Units.Display.DisplayForm.AlphaBlendValue = ((byte)(ConfigAlphaValue.Value));
            Form.Units.Display.DisplayForm.ClockListDisplay.Color = ((Borland.Vcl.TColor)(ConfigBackGroundColor.Value));
            Form.Units.Display.DisplayForm.TransparentColorValue = ((Borland.Vcl.TColor)(ConfigBackGroundColor.Value));
            Form.Units.Display.DisplayForm.TransparentColor = ConfigdbBackGroundTransparent.Value;
            {
                // Start repeat
                {
                    int ctr1 = (ClockList.Count - 1);
                    int ctr2 = 0;
                    // The bound is raised by one so the do-while stops after the last index, and
                    // an empty list skips the loop. Only frames whose Clock is set get
                    // ColourChange.
                    if ((ctr1 >= ctr2)) {
                        ctr1 = (ctr1 + 1);
                        do {
                            if (((ClockList[ctr2] as Frame.TClockFrame).Clock != null)) {
                                (ClockList[ctr2] as Frame.TClockFrame).ColourChange();
                            }
                            ++ctr2;
                        } while (!(ctr2 == ctr1));
                    }
                }
                // End repeat
            }
        }
        
        public void Alarms1Click(object Sender) {
            AlarmMain.Units.AlarmMain.AlarmsForm.Show();
        }
        
        public void AlarmTimerTimer(object Sender) {
            // Cuts the time of day to whole minutes and does nothing until that minute differs
            // from OldTime, so several ticks within one minute trigger one scan; e.g. ticks at
            // 09:30:15 and 09:30:45 both give 09:30:00, and only the first scans.
            Borland.Delphi.TDateTime Time = Borland.Vcl.Units.SysUtils.Time();
            ushort Hour = 0, Min = 0, Sec = 0, MSec = 0;
            Borland.Vcl.Units.SysUtils.DecodeTime(Time, ref Hour, ref Min, ref Sec, ref MSec);
            Borland.Delphi.TDateTime CurrentMinute = Borland.Vcl.Units.SysUtils.EncodeTime(Hour, Min, ((ushort)(0)), ((ushort)(0)));
            Borland.Delphi.TDateTime AlarmTime;
            Borland.Delphi.TDateTime AlarmMinute;
            bool Due;
            if ((OldTime != CurrentMinute)) {
                OldTime = CurrentMinute;
                // Walks every AlarmSystem row from the first. After each row is checked, its
                // LastRun is set to today and posted, whether or not the alarm fired.
                AlarmSystem.First();
                Borland.Delphi.TDateTime Today = Borland.Vcl.Units.SysUtils.Date();
                while (!(AlarmSystem.Eof)) {
                    // Mode 0 fires only on the start date; mode 1 on days from the start date to
                    // the end date, inclusive, that are ticked in the weekday flags; mode 2 on
                    // ticked weekdays from the start date on, with no end. Any other value never
                    // fires. The stored alarm time is cut to its minute the same way, so 09:30:20
                    // matches the 09:30 scan.
                    switch (AlarmSystemdbRepeatMode.Value) {
                        case 0:
                            if ((Borland.Vcl.Units.DateUtils.DateOf(AlarmSystemdbStartDate.Value) == Today)) {
                                AlarmTime = AlarmSystemdbTime.Value;
                                Borland.Vcl.Units.SysUtils.DecodeTime(AlarmTime, ref Hour, ref Min, ref Sec, ref MSec);
                                AlarmMinute = Borland.Vcl.Units.SysUtils.EncodeTime(Hour, Min, ((ushort)(0)), ((ushort)(0)));
                                if ((AlarmMinute == CurrentMinute)) {
                                    ShowAlarm(AlarmSystemdbName.Value, AlarmSystemdbSoundFile.Value, AlarmSystemID.Value);
                                }
                            }
                            break;
                        case 1:
                            if (((Borland.Vcl.Units.DateUtils.DateOf(AlarmSystemdbStartDate.Value) <= Today) 
                                        && (Borland.Vcl.Units.DateUtils.DateOf(AlarmSystemdbEndDate.Value) >= Today))) {
                                AlarmTime = AlarmSystemdbTime.Value;
                                Borland.Vcl.Units.SysUtils.DecodeTime(AlarmTime, ref Hour, ref Min, ref Sec, ref MSec);
                                AlarmMinute = Borland.Vcl.Units.SysUtils.EncodeTime(Hour, Min, ((ushort)(0)), ((ushort)(0)));
                                Due = (AlarmMinute == CurrentMinute);
                            }
                            else {
                                Due = false;
                            }
                            // Due is settled first, so the weekday flag is read only when both the
                            // date range and the minute match.
                            if (Due && IsAlarmDay(this, Today)) {
                                ShowAlarm(AlarmSystemdbName.Value, AlarmSystemdbSoundFile.Value, AlarmSystemID.Value);
                            }
                            break;
                        case 2:
                            if ((Borland.Vcl.Units.DateUtils.DateOf(AlarmSystemdbStartDate.Value) <= Today)) {
                                AlarmTime = AlarmSystemdbTime.Value;
                                Borland.Vcl.Units.SysUtils.DecodeTime(AlarmTime, ref Hour, ref Min, ref Sec, ref MSec);
                                AlarmMinute = Borland.Vcl.Units.SysUtils.EncodeTime(Hour, Min, ((ushort)(0)), ((ushort)(0)));
                                Due = (AlarmMinute == CurrentMinute);
                            }
                            else {
                                Due = false;
                            }
                            if (Due && IsAlarmDay(this, Today)) {
                                ShowAlarm(AlarmSystemdbName.Value, AlarmSystemdbSoundFile.Value, AlarmSystemID.Value);
                            }
                            break;
                    }
                    AlarmSystem.Edit();
                    AlarmSystemdbLastRun.Value = Borland.Vcl.Units.SysUtils.Date();
                    AlarmSystem.Post();
                    AlarmSystem.Next();
                }
            }
        }
        
        /// <summary>
        /// Reads the weekday flag of the current AlarmSystem row for date D. DayOfTheWeek numbers
        /// Monday as 1, so 1 to 6 map Monday to Sataday, and every other value, including 7, reads
        /// the Sunday flag.
        /// </summary>
        private static bool IsAlarmDay([In()] TConfigModule Self, [Borland.Delphi.TDate()] Borland.Delphi.TDateTime D) {
            bool result = default(bool);
            global::System.UInt16 Day = default(global::System.UInt16);
            Day = Borland.Vcl.Units.DateUtils.DayOfTheWeek(D);
            switch (Day) {
                case 1:
                    result = Self.AlarmSystemdbMonday.Value;
                    break;
                case 2:
                    result = Self.AlarmSystemdbTuesday.Value;
                    break;
                case 3:
                    result = Self.AlarmSystemdbWednesday.Value;
                    break;
                case 4:
                    result = Self.AlarmSystemdbThursday.Value;
                    break;
                case 5:
                    result = Self.AlarmSystemdbFriday.Value;
                    break;
                case 6:
                    result = Self.AlarmSystemdbSataday.Value;
                    break;
                case 0:
                default:
                    result = Self.AlarmSystemdbSunday.Value;
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Orders ClockList by each frame's Position: for each index i it compares every later j
        /// and swaps when i's Position is larger, leaving the smallest remaining at i. E.g.
        /// Positions 2,0,1: at i=0 the swap with j=1 gives 0,2,1; at i=1 the swap with j=2 gives
        /// 0,1,2.
        /// </summary>
        internal void SortClocks() {
            {
                // Start repeat
                int i = 0;
                while ((i <= (ClockList.Count - 1))) {
                    {
                        // Start repeat
                        {
                            int ctr1 = (ClockList.Count - 1);
                            int j = (i + 1);
                            if ((ctr1 >= j)) {
                                ctr1 = (ctr1 + 1);
                                do {
                                    if ((((Frame.TClockFrame)(ClockList[i])).Position > ((Frame.TClockFrame)(ClockList[j])).Position)) {
                                        ClockList.Exchange(i, j);
                                    }
                                    ++j;
                                } while (!(j == ctr1));
                            }
                        }
                        // End repeat
                    }
                    i = (i + 1);
                }
            }
            // End repeat
        }
        
        internal void ShowAlarm(string Info, string SoundFile, int ID) {
            // Opens a new ownerless message window for one alarm, carrying its text and ID. The
            // sound file name is assigned after Show, and then the window takes focus.
            messageDisplay.TMassageDisplay Alarm = new messageDisplay.TMassageDisplay(null);
            Alarm.Memo1.Text = Info;
            Alarm.ID = ID;
            Alarm.Show();
            Alarm.SoundFileName = SoundFile;
            Alarm.SetFocus();
        }
        
        public void WriteReg() {
            // Adds or removes the executable's startup entry under the Run key, following
            // ConfigShowOnStartup. The key is created if absent, and the path is quoted so a path
            // with spaces stays one command.
            Borland.Vcl.TRegistry R = new Borland.Vcl.TRegIniFile();
            try {
                R.RootKey = 2147483649;
                if (R.OpenKey(@"Software\Microsoft\Windows\CurrentVersion\Run", true)) {
                    if (ConfigShowOnStartup.Value) {
                        R.WriteString(@"Multi_Zone_Clock", string.Concat("\"", Borland.Vcl.Units.Forms.Application.ExeName, "\""));
                    }
                    else {
                        R.DeleteValue(@"Multi_Zone_Clock");
                    }
                }
            }
            finally {
                // Freed in finally, so the registry object is released even when OpenKey or a
                // write raises.
                R.Free();
            }
        }
        
        public void MakeClockList(Borland.Vcl.TWinControl Sender) {
            // The unit-level loading flag stays true for the whole build. Each Clocks row becomes
            // a frame that is added to ClockList, gets a copy of every column and is parented to
            // Sender.
            ConfigModule_Pas.Units.ConfigModule_Pas.loading = true;
            Clocks.First();
            while (!(Clocks.Eof)) {
                Frame.TClockFrame tmp = new Frame.TClockFrame(null);
                try {
                    ClockList.Add(tmp);
                    tmp.ClockMode = ClocksdbClockMode.Value;
                    // The time zone is rebuilt from the stored registry path through
                    // GetTimeZoneData.
                    Lib.TZone TZ = new Lib.TZone();
                    TZ.RegPath = ClocksTimeZone.Value;
                    TZ.TimeZone = Lib.Units.DateTime.GetTimeZoneData(TZ.RegPath);
                    tmp.TimeZoneInfo = TZ;
                    tmp.DisplayName = ClocksDisplayName.Value;
                    tmp.DateFormat = ClocksDateFormat.Value;
                    tmp.TimeFormat = ClocksTimeFormat.Value;
                    tmp.Position = ClocksPosition.Value;
                    tmp.LongDate = ClocksLongDate.Value;
                    tmp.DisplayTimeZone = ClocksdbDisplayTimeZone.Value;
                    tmp.SystemTimeFormat = ClocksSystemTime.Value;
                    tmp.UpdateDelay = ClocksdbClockUpdateDelay.Value;
                    tmp.ClockID = ClocksID.Value;
                    // Kept hidden while Parent is set, then shown.
                    tmp.Visible = false;
                    tmp.Parent = Sender;
                    tmp.Visible = true;
                }
                finally {
                }
                Clocks.Next();
            }
            // Rows arrive in table order, so the list is sorted by Position, and laid out, only
            // after every frame exists.
            SortClocks();
            ArrangeClocks();
            ConfigModule_Pas.Units.ConfigModule_Pas.loading = false;
        }
        
        /// <summary>
        /// Stacks the frames top to bottom with no gaps, then sizes the display form and docks it
        /// in the lower right corner of the screen, above the taskbar. E.g. three 50-pixel frames
        /// give 150 plus 6 = 156; on a 768-high screen with a 40-pixel taskbar that fits under 728,
        /// so the form is 156 high with Top 768 - 156 - 40 = 572.
        /// </summary>
        public void ArrangeClocks() {
            {
                int Height = 0;
                {
                    int ctr1 = (ClockList.Count - 1);
                    int ctr2 = 0;
                    if ((ctr1 >= ctr2)) {
                        ctr1 = (ctr1 + 1);
                        do {
                            (ClockList[ctr2] as Frame.TClockFrame).Top = Height;
                            Height = (Height + (ClockList[ctr2] as Frame.TClockFrame).Height);
                            ++ctr2;
                        } while (!(ctr2 == ctr1));
                    }
                }
                int Width = default(int);
                int TaskBarHeight = default(int);
                // The width comes from the first frame; with no frames, 245 is used.
                if ((ClockList.Count > 0)) {
                    Width = (ClockList[0] as Frame.TClockFrame).Width;
                }
                else {
                    Width = 245;
                }
                TaskBarHeight = NorteNix.LANVATO.Code.Units.System.GetTaskBarHeight();
                Height = (Height + 6);
                // When the stack is taller than the screen minus the taskbar, the form's height is
                // clamped to that space and 17 more pixels are added to its width.
                if ((Height > (Borland.Vcl.Units.Forms.Screen.Height - TaskBarHeight))) {
                    Form.Units.Display.DisplayForm.Width = (Width + 17 + 6);
                    Form.Units.Display.DisplayForm.Height = (Borland.Vcl.Units.Forms.Screen.Height - TaskBarHeight);
                }
                else {
                    Form.Units.Display.DisplayForm.Width = (Width + 6);
                    Form.Units.Display.DisplayForm.Height = Height;
                }
                // Left is chosen so the form's right edge meets the screen's right edge.
                Form.Units.Display.DisplayForm.Left = (Borland.Vcl.Units.Forms.Screen.Width - Form.Units.Display.DisplayForm.Width);
                Form.Units.Display.DisplayForm.Top = ((Borland.Vcl.Units.Forms.Screen.Height - Form.Units.Display.DisplayForm.Height) 
                            - TaskBarHeight);
            }
        }
        
        public void RemoveClock(object Clock) {
            {
                // Removes the frame from ClockList and its row from Clocks, then lowers by one the
                // Position of every frame after it and saves each. E.g. with Positions 0,1,2,3,
                // removing 1 leaves the old 2 and 3 at indexes 1 and 2 with Positions 1 and 2.
                int Index = ClockList.IndexOf(Clock);
                ClockList.Delete(Index);
                // The row is deleted only if Locate finds the frame's ClockID; the list entry is
                // gone either way.
                if (Clocks.Locate("ID", ((object)((Frame.TClockFrame)(Clock)).ClockID), default(Borland.Vcl.TLocateOptions))) {
                    Clocks.Delete();
                }
                int ctr1 = Index;
                {
                    int ctr2 = (ClockList.Count - 1);
                    if ((ctr1 <= ctr2)) {
                        ctr2 = (ctr2 + 1);
                        do {
                            Frame.TClockFrame tmpClock = ClockList[ctr1] as Frame.TClockFrame;
                            tmpClock.Position = (tmpClock.Position - 1);
                            UpdateDatabasePosition(((Frame.TClockFrame)(ClockList[ctr1])));
                            ctr1 = (ctr1 + 1);
                        } while (!(ctr1 == ctr2));
                    }
                }
            }
            // Freed here because ClockList does not own its frames.
            Borland.Delphi.TObjectHelper.Free(Clock);
            ArrangeClocks();
        }
        
        public void SaveClock(Frame.TClockFrame Clock) {
            // A new frame inserts a Clocks row; an existing one is located by ClockID and edited.
            // Every settings column is then written, and Post commits the row.
            if (Clock.NewClock) {
                Clocks.Insert();
            }
            else {
                Clocks.Locate("ID", ((object)(Clock.ClockID)), default(Borland.Vcl.TLocateOptions));
                Clocks.Edit();
            }
            ClocksTimeZone.Value = Clock.TimeZoneInfo.RegPath;
            ClocksDisplayName.Value = Clock.DisplayName;
            ClocksDateFormat.Value = Clock.DateFormat;
            ClocksTimeFormat.Value = Clock.TimeFormat;
            ClocksLongDate.Value = Clock.LongDate;
            ClocksSystemTime.Value = Clock.SystemTimeFormat;
            ClocksdbDisplayTimeZone.Value = Clock.DisplayTimeZone;
            ClocksdbClockUpdateDelay.Value = Clock.UpdateDelay;
            ClocksPosition.Value = Clock.Position;
            ClocksdbClockMode.Value = Clock.ClockMode;
            Clocks.Post();
            // A new row gets its ID when posted; the frame keeps it, so later saves, moves and
            // removal find the row.
            Clock.ClockID = ClocksID.Value;
        }
        
        public void UpdateDatabasePosition(Frame.TClockFrame Clock) {
            // Writes only the Position column, making the same insert-or-edit choice as SaveClock
            // based on NewClock.
            if (Clock.NewClock) {
                Clocks.Insert();
            }
            else {
                Clocks.Locate("ID", ((object)(Clock.ClockID)), default(Borland.Vcl.TLocateOptions));
                Clocks.Edit();
            }
            ClocksPosition.Value = Clock.Position;
            Clocks.Post();
        }
        
        public void MoveUp(Frame.TClockFrame Clock) {
            // Swaps the frame with the one above it in Position, list order and database, relying
            // on each list index matching its Position. E.g. a frame at Position 2 and index 2
            // becomes 1, the frame at index 1 goes from 1 to 2, both rows are saved, and the two
            // list entries trade places before re-layout. At Position 0 nothing happens.
            if ((Clock.Position > 0)) {
                Clock.Position = (Clock.Position - 1);
                UpdateDatabasePosition(Clock);
                {
                    int Pos = ClockList.IndexOf(Clock);
                    (ClockList[Pos - 1] as Frame.TClockFrame).Position = ((ClockList[Pos - 1] as Frame.TClockFrame).Position + 1);
                    UpdateDatabasePosition(((Frame.TClockFrame)(ClockList[Pos - 1])));
                    ClockList.Move(Pos, (Pos - 1));
                    ArrangeClocks();
                }
            }
        }
        
        public void MoveDown(Frame.TClockFrame Clock) {
            // Mirror of MoveUp: a frame already at the last Position, Count - 1, stays put.
            // Otherwise it and the frame at the next index trade Positions, rows and list places.
            if ((Clock.Position < (ClockList.Count - 1))) {
                Clock.Position = (Clock.Position + 1);
                UpdateDatabasePosition(Clock);
                {
                    int Pos = ClockList.IndexOf(Clock);
                    (ClockList[Pos + 1] as Frame.TClockFrame).Position = ((ClockList[Pos + 1] as Frame.TClockFrame).Position - 1);
                    UpdateDatabasePosition(((Frame.TClockFrame)(ClockList[Pos + 1])));
                    ClockList.Move(Pos, (Pos + 1));
                    ArrangeClocks();
                }
            }
        }
        
        public void ReSincAlrms(object Sneder) {
            // The current Alarms row is saved and restored around the requery, even if it fails,
            // when it is still there: the alarm just deleted may have been that row.
            string Cur = Alarms.Bookmark;
            try {
                // Alarms is reloaded from the database, the alarms grid is redrawn, and
                // AlarmSystem, the table the timer scans, is resynced.
                Alarms.Requery(default(Borland.Vcl.TExecuteOptions));
                AlarmMain.Units.AlarmMain.AlarmsForm.DBGrid1.Refresh();
                AlarmSystem.Resync(default(Borland.Vcl.TResyncMode));
            }
            finally {
                if (Alarms.BookmarkValid(Cur))
                    Alarms.Bookmark = Cur;
            }
        }
        
        public class ConfigModuleFactory : Borland.Delphi.ClassMetaType {
            
            /// <summary>
            /// One shared metaclass instance for TConfigModule, built when the class is first used;
            /// the constructor stores the module's runtime type handle.
            /// </summary>
            public static readonly ConfigModuleFactory Instance = new ConfigModuleFactory();
            
            public ConfigModuleFactory() {
                FInstanceTypeHandle = typeof(TConfigModule).TypeHandle;
            }
        }
    }
}
