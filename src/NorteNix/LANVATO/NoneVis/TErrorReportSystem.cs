/*
 * Catches unhandled exceptions in a VCL.NET application, writes a text report for each one and can
 * let the user mail it. Setting Enabled outside design mode puts ProssesError on
 * Application.OnException and keeps the handler it replaced so that it can be restored later.
 * ProssesError records the exception, builds the report lines and hands them to either the custom
 * log callback or LogError's rolling log file, then to the ConsoleOut callback. It then asks the
 * user whether to send the report. On yes it saves a separate report file and shows
 * TSendErrorForm, calling SendMail through Simple MAPI until a send returns 0 or the user closes
 * the form. A static field shared with the unit allows one instance at a time, and the rest of the
 * class forwards component plumbing to the VCL helper classes.
 */
namespace NorteNix.LANVATO.NoneVis {
    using Borland.Delphi;
    using Borland.Vcl;
    using Borland.Vcl.Units;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    [TUnitName("NorteNix.LANVATO.NoneVis.ErrorReportSystem")]
    public partial class TErrorReportSystem : Component, IDisposable, IComponentDesign, IPersistent {
        
        /// <summary>
        /// FEnabled records whether the component asked to be the application's handler, FSendError
        /// gates the prompt in ProssesError, and Disposed_ makes Dispose run its body only once.
        /// </summary>
        internal bool FEnabled, FUseCustomErrorLoging, FSendError, Disposed_;
        /// <summary>
        /// Holds the handler found on Application.OnException when this component installed itself;
        /// SetEnabled hands it back on disable, and it may be null.
        /// </summary>
        internal TExceptionEvent FPrevHandleException;
        /// <summary>
        /// Holds the single OnError delegate; assigning through the event replaces any earlier one.
        /// </summary>
        internal TErrorEvent FOnError;
        /// <summary>
        /// Called with the sender and the exception instead of LogError whenever
        /// FUseCustomErrorLoging is set.
        /// </summary>
        internal TCustomErrorLog FCustomErrorLogFunction;
        /// <summary>
        /// Receives the finished report lines after logging, before the user is asked anything.
        /// </summary>
        internal TErrorConsoleOut FConsoleOut;
        /// <summary>
        /// FErrorLogName is a path relative to the executable's folder; the other strings feed the
        /// report text, the prompt, the mail note and the dialog caption.
        /// </summary>
        internal string FProductName, FProductVar, FErrorLogName, FYourCompanyName, FDialogTitle;
        /// <summary>
        /// Rollover threshold for LogError, counted in lines of the whole log, including what was
        /// already in the file.
        /// </summary>
        internal uint FMaxLineCountInErrorLog;
        internal TSDEmailData FEmailConfig;
        internal TBitmap FLogo;
        /// <summary>
        /// These three fields describe the most recent exception passed to ProssesError and are
        /// overwritten by each call.
        /// </summary>
        internal Exception FLastError;
        internal TDateTime FLastErrorTimeStamp;
        internal object FLastErrorSender;
        
        internal void SetEnabled([In] bool Value) {
            this.FEnabled = Value;
            // Only runtime instances touch Application.OnException; a design-time instance just
            // stores the flag.
            if (((TComponentHelper.get_ComponentState(this) & TComponentState.csDesigning) == 0)) {
                if (Value) {
                    // The Target check keeps a second enable from saving ProssesError itself as
                    // the previous handler, which would lose the real one.
                    if (((Forms.Application.OnException == null) || (Forms.Application.OnException.Target != (object)this))) {
                        this.FPrevHandleException = Forms.Application.OnException;
                        Forms.Application.OnException = this.ProssesError;
                    }
                }
                else {
                    // Disabling puts back the saved handler, which may be none, only while
                    // ProssesError is the one installed.
                    if (((Forms.Application.OnException != null) && (Forms.Application.OnException.Target == (object)this))) {
                        Forms.Application.OnException = this.FPrevHandleException;
                    }
                }
            }
        }
        
        /// <summary>
        /// This setter and the ones after it only store the value, with no checks and no side
        /// effects, unlike SetEnabled.
        /// </summary>
        internal void SetOnError([In] TErrorEvent Value) {
            this.FOnError = Value;
        }
        
        internal void SetCustomErrorLogFunction([In] TCustomErrorLog Value) {
            this.FCustomErrorLogFunction = Value;
        }
        
        internal void SetUseCustomErrorLoging([In] bool Value) {
            this.FUseCustomErrorLoging = Value;
        }
        
        internal void SetProductName([In] string Value) {
            this.FProductName = Value;
        }
        
        internal void SetProductVar([In] string Value) {
            this.FProductVar = Value;
        }
        
        internal void SetErrorLogName([In] string Value) {
            this.FErrorLogName = Value;
        }
        
        internal void SetMaxLineCountInErrorLog([In] uint Value) {
            this.FMaxLineCountInErrorLog = Value;
        }
        
        internal void SetYourCompanyName([In] string Value) {
            this.FYourCompanyName = Value;
        }
        
        internal void SetConsoleOut([In] TErrorConsoleOut Value) {
            this.FConsoleOut = Value;
        }
        
        internal void SetSendError([In] bool Value) {
            this.FSendError = Value;
        }
        
        internal void SetEmailConfig([In] TSDEmailData Value) {
            this.FEmailConfig = Value;
        }
        
        internal void SetDialogTitle([In] string Value) {
            this.FDialogTitle = Value;
        }
        
        internal void SetLogo([In] TBitmap Value) {
            this.FLogo = Value;
        }
        
        /// <summary>
        /// Maps a Simple MAPI result code to text with a switch. Any code without a case, such as
        /// 0, 7 or anything above 26, keeps the default "Unknown Error Code: n" set before the
        /// switch.
        /// </summary>
        protected internal string GetMAPIError(int intErrorCode) {
            string Result = default(string);
            Result = "Unknown Error Code: " + SysUtils.IntToStr(intErrorCode);
            switch (intErrorCode) {
                case 1:
                {
                    Result = "User cancelled request";
                    break;
                }
                case 2:
                {
                    Result = "General MAPI failure";
                    break;
                }
                case 3:
                {
                    Result = "Logon failure";
                    break;
                }
                case 4:
                {
                    Result = "Disk full";
                    break;
                }
                case 5:
                {
                    Result = "Insufficient memory";
                    break;
                }
                case 6:
                {
                    Result = "Access denied";
                    break;
                }
                case 8:
                {
                    Result = "Too many sessions";
                    break;
                }
                case 9:
                {
                    Result = "Too many files open";
                    break;
                }
                case 10:
                {
                    Result = "Too many recipients";
                    break;
                }
                case 11:
                {
                    Result = "Attachment not found";
                    break;
                }
                case 12:
                {
                    Result = "Failed to open attachment";
                    break;
                }
                case 13:
                {
                    Result = "Failed to write attachment";
                    break;
                }
                case 14:
                {
                    Result = "Unknown recipient";
                    break;
                }
                case 15:
                {
                    Result = "Invalid recipient type";
                    break;
                }
                case 16:
                {
                    Result = "No messages";
                    break;
                }
                case 17:
                {
                    Result = "Invalid message";
                    break;
                }
                case 18:
                {
                    Result = "Text too large.";
                    break;
                }
                case 19:
                {
                    Result = "Invalid session";
                    break;
                }
                case 20:
                {
                    Result = "Type not supported";
                    break;
                }
                case 21:
                {
                    Result = "Ambiguous recipient";
                    break;
                }
                case 22:
                {
                    Result = "Message in use";
                    break;
                }
                case 23:
                {
                    Result = "Network failure";
                    break;
                }
                case 24:
                {
                    Result = "Invalid edit fields";
                    break;
                }
                case 25:
                {
                    Result = "Invalid recipients";
                    break;
                }
                case 26:
                {
                    Result = "Not supported";
                    break;
                }
            }
            return Result;
        }
        
        /// <summary>
        /// Appends one report block to the rolling log by rewriting the whole file each time: the
        /// existing lines are loaded, the block is added and the list is saved back.
        /// </summary>
        protected internal void LogError(TStringList Str) {
            TStringList sl;
            string fp;
            // The log path is relative to the executable's folder. With the default ErrorLogName
            // it sits in an ErrorLogs subfolder, which is created if it does not exist yet.
            fp = (SysUtils.ExtractFilePath(Forms.Application.ExeName) + this.ErrorLogName);
            // CreateDir makes only the log's immediate folder, not a chain of folders; when that
            // folder already exists the call returns false and the code carries on.
            SysUtils.CreateDir(SysUtils.ExtractFilePath(fp));
            sl = new TStringList();
            try {
                if (SysUtils.FileExists(fp)) {
                    sl.LoadFromFile(fp);
                }
                else {
                    // Only a newly created log gets this header line. A log restarted after
                    // rollover does not, because the list is cleared after this point.
                    sl.Add("Error Log Created By D-Soft Error Report System. Pellarel Code Library.");
                }
                // Once the loaded file has reached the limit, it is renamed to a timestamped name
                // in the ErrorLogs folder next to the executable, and the list is emptied only if
                // the rename succeeds. With the default of 5000, a log of 5000 lines is renamed
                // and the next save holds only the new block, while a log of 4999 lines gets the
                // block appended. If the rename fails, the file keeps growing.
                if (((sl.Count >= this.FMaxLineCountInErrorLog) && SysUtils.RenameFile(fp, SysUtils.ExtractFilePath(Forms.Application.ExeName) + "ErrorLogs\\Error Log Until " + SysUtils.FormatDateTime("yyyy-mm-dd HH-nn-ss", SysUtils.Now()) + ".Log"))) {
                    sl.Clear();
                }
                sl.AddStrings(Str);
                // SaveToFile overwrites fp with the full list, so the file on disk always matches
                // what the list holds at this point.
                sl.SaveToFile(fp);
            }
            finally {
                sl.Free();
            }
        }
        
        /// <summary>
        /// Mails the report file through MAPI to the recipient of EmailConfig, from the user's
        /// address, with the comments as the text. Returns the MAPI code; 0 means sent.
        /// </summary>
        protected internal int SendMail(string Email, string Comments, string FileName) {
            // The records are filled as managed structs first: the originator uses the address the
            // user typed, and the recipient comes from EmailConfig.
            MapiRecipDesc Sender = new MapiRecipDesc();
            MapiRecipDesc Recip = new MapiRecipDesc();
            MapiFileDesc Attachment = new MapiFileDesc();
            MapiMessage Msg = new MapiMessage();
            Sender.ulRecipClass = Mapi.MAPI_ORIG;
            Sender.lpszName = this.FEmailConfig.SenderName;
            Sender.lpszAddress = Email;
            Recip.ulRecipClass = Mapi.MAPI_TO;
            Recip.lpszName = this.FEmailConfig.TargetName;
            Recip.lpszAddress = this.FEmailConfig.TargetAddr;
            Attachment.nPosition = uint.MaxValue;
            Attachment.lpszPathName = FileName;
            Msg.lpszSubject = this.FEmailConfig.MsgSubject;
            // The note body repeats the user's address and the product name and version before the
            // comments, so the recipient sees them without opening the attachment.
            Msg.lpszNoteText = "E-mail : " + Email + "\r\n" + "Product : " + this.ProductName + " " + this.ProductVar + "\r\n" + "Comments : " + "\r\n" + Comments;
            // The originator, the recipient and the attachment go to MAPI as native records.
            object[] Records = new object[] { Sender, Recip, Attachment };
            // Each record is copied into its own unmanaged block. The array order matters because
            // Native[0], Native[1] and Native[2] are wired below as originator, recipient and
            // attachment.
            IntPtr[] Native = new IntPtr[Records.Length];
            for (int I = 0; I < Records.Length; I++) {
                Native[I] = Marshal.AllocHGlobal(Marshal.SizeOf(Records[I]));
                Marshal.StructureToPtr(Records[I], Native[I], false);
            }
            Msg.lpOriginator = Native[0];
            // The counts of 1 make MAPI read exactly one record at each pointer.
            Msg.nRecipCount = 1;
            Msg.lpRecips = Native[1];
            Msg.nFileCount = 1;
            Msg.lpFiles = Native[2];
            try {
                // With PreviewMsg set, the logon and message dialogs let the user see the mail
                // before it goes; with zero flags MAPI sends it without showing it. No session
                // handle is passed, so MAPI handles the logon for this one call.
                return ((int)(Mapi.MapiSendMail(IntPtr.Zero, 0, Msg, (this.FEmailConfig.PreviewMsg ? (Mapi.MAPI_LOGON_UI | Mapi.MAPI_DIALOG) : 0), 0)));
            }
            finally {
                // This loop runs whether MapiSendMail returns or throws. DestroyStructure releases
                // the strings marshalled inside each record before FreeHGlobal releases the block,
                // because the block must still exist to be walked.
                for (int I = 0; I < Records.Length; I++) {
                    Marshal.DestroyStructure(Native[I], Records[I].GetType());
                    Marshal.FreeHGlobal(Native[I]);
                }
            }
        }
        
        /// <summary>
        /// Only one instance may exist at a time: the static ThisOnce is checked before anything
        /// else and set right after base creation, and Dispose clears it so a new instance can be
        /// made later.
        /// </summary>
        public TErrorReportSystem(Component AOwner) {
            if ((NorteNix.LANVATO.NoneVis.Units.ErrorReportSystem.ThisOnce != null)) {
                throw new Exception("Only one copy of this component can be dropped on a application!");
            }
            TComponentHelper.Create(this, AOwner);
            NorteNix.LANVATO.NoneVis.Units.ErrorReportSystem.ThisOnce = this;
            this.FLastError = new Exception("");
            this.FLastError = null;
            // LastErrorTimeStamp starts at the creation time and LastError ends up null until the
            // first error arrives.
            this.FLastErrorTimeStamp = SysUtils.Now();
            this.FLastErrorSender = null;
            // Setting Enabled through the property runs SetEnabled, so a runtime instance installs
            // ProssesError on Application.OnException during construction.
            this.Enabled = true;
            this.FCustomErrorLogFunction = null;
            this.UseCustomErrorLoging = false;
            this.ProductName = "";
            this.ProductVar = "";
            // The default log path is relative to the executable's folder, and 5000 is the
            // rollover line count used by LogError.
            this.ErrorLogName = "ErrorLogs\\Errors.Log";
            this.MaxLineCountInErrorLog = 5000;
            this.YourCompanyName = "D-Soft";
            this.set_ConsoleOut(null);
            this.SendError = true;
            // The e-mail settings object is created here, read by SendMail and freed in Dispose.
            this.FEmailConfig = new TSDEmailData();
            this.FEmailConfig.TargetName = "<Your Company>";
            this.FEmailConfig.TargetAddr = "<Your Email Address>";
            this.FEmailConfig.SenderName = "D-Soft Error Report System. Pellarel Code Library.";
            this.FEmailConfig.MsgSubject = "D-Soft Error Report System.";
            this.FEmailConfig.PreviewMsg = false;
            this.FDialogTitle = "D-Soft Error Report System : Send Error";
            // The logo is loaded from a bitmap resource in the running module, copied into the
            // send dialog and freed in Dispose.
            this.FLogo = new TBitmap();
            this.FLogo.LoadFromResourceName(WinUtils.HInstance(), "BtError256");
        }
        
        public virtual void Dispose() {
            // Disposed_ guards the body, so calls after the first do nothing.
            if (!(this.Disposed_)) {
                // Clearing the static slot first lets a new instance be constructed once this one
                // is gone.
                NorteNix.LANVATO.NoneVis.Units.ErrorReportSystem.ThisOnce = null;
                this.FLogo.Free();
                this.FEmailConfig.Free();
                this.FLastError = null;
                TObjectHelper.Free(this.FLastError);
                // Runs the disable path of SetEnabled before base disposal, so the application
                // stops calling ProssesError on a disposed object.
                this.Enabled = false;
                base.Dispose();
                this.Disposed_ = true;
            }
        }
        
        /// <summary>
        /// This is the method placed on Application.OnException; a null exception is ignored
        /// entirely, and nothing is recorded or logged.
        /// </summary>
        public void ProssesError(object Sender, Exception E) {
            if ((E != null)) {
                string s;
                bool Go;
                TStringList sl;
                TStringList ass;
                TSendErrorForm SendForm;
                this.FLastError = E;
                this.FLastErrorTimeStamp = SysUtils.Now();
                this.FLastErrorSender = Sender;
                // Go is false when the message contains "access violation" in any letter case. Pos
                // returns 0 when the text is not found, so a message such as "Access Violation at
                // address" gives a nonzero position and Go false. That case gets different prompt
                // wording and ends the application after the handler finishes.
                Go = (Borland.Delphi.Units.System.Pos("access violation", SysUtils.LowerCase(E.Message)) == 0);
                sl = new TStringList();
                ass = new TStringList();
                try {
                    // The report is built once in sl and reused: it is logged, passed to the
                    // console callback, shown in the send dialog and saved as the attachment.
                    sl.Add("Error Report Var : 1.00.00 for Delphi .Net");
                    sl.Add("Error Time Stamp: " + SysUtils.FormatDateTime("HH:nn:ss am/pm", SysUtils.Now()) + " on " + SysUtils.FormatDateTime("yyyy-mm-dd", SysUtils.Now()));
                    sl.Add("Exception : ");
                    sl.Add("");
                    sl.Add(this.LastError.ToString());
                    sl.Add("");
                    sl.Add("Base Exception : ");
                    sl.Add("");
                    sl.Add(this.LastError.GetBaseException().ToString());
                    sl.Add("");
                    sl.Add("Error Program Data: ");
                    // The sender details are wrapped so that a failure while reading them adds one
                    // line to the report instead of escaping the exception handler.
                    try {
                        sl.Add("Application Name : " + Forms.Application.ExeName);
                        sl.Add("Product : " + this.ProductName + " " + this.ProductVar);
                        if ((Sender != null)) {
                            sl.Add("Class Name : " + TObjectHelper.ClassName(TObjectHelper.ClassType(Sender)));
                            sl.Add("Object Name : " + TComponentHelper.get_Name(Sender as Component));
                        }
                        // Parent details are added only for controls that sit inside another
                        // control.
                        if (((Sender is TControl) && ((Sender as TControl).Parent != null))) {
                            sl.Add("Parent Class Name : " + TObjectHelper.ClassName(TObjectHelper.ClassType((Sender as TControl).Parent)));
                            sl.Add("Parent Object Name : " + (Sender as TControl).Parent.Name);
                        }
                    }
                    catch (Exception) {
                        sl.Add("Error : Error in \"Error report System\"");
                    }
                    sl.Add("************ End Error ************");
                    sl.Add("");
                    // With UseCustomErrorLoging set, the callback replaces the file log rather
                    // than adding to it; if no callback is assigned, nothing is logged at all.
                    if (this.UseCustomErrorLoging) {
                        if ((this.FCustomErrorLogFunction != null)) {
                            this.FCustomErrorLogFunction(Sender, E);
                        }
                    }
                    else {
                        this.LogError(sl);
                    }
                    // The console callback gets the same lines the log received, before the
                    // trailer line is added further down.
                    if ((this.get_ConsoleOut() != null)) {
                        this.get_ConsoleOut()(sl);
                    }
                    // ass holds the prompt text, which its Text property joins with line breaks
                    // when the dialog is shown.
                    if (Go) {
                        ass.Add("The program raised exception.");
                    }
                    else {
                        ass.Add("The program raised non-continuable exception and will be closed.");
                    }
                    ass.Add("Would you like to send the detailed error report to " + this.YourCompanyName + " ?");
                    ass.Add("** Error Info **");
                    ass.Add("Application Name : " + Forms.Application.ExeName);
                    ass.Add(E.Message);
                    ass.Add(TObjectHelper.ClassName(TObjectHelper.ClassType(E)));
                    // When SendError is false, the question and everything after it are skipped.
                    // The dialog offers Yes and No with Yes as the default, and the button set is
                    // built as bit flags from the enum ordinals.
                    if ((this.SendError && (Dialogs.MessageDlg(ass.Text, TMsgDlgType.mtWarning, ((TMsgDlgButtons)((1 << ((int)TMsgDlgBtn.mbYes)) | (1 << ((int)TMsgDlgBtn.mbNo)))), 0, TMsgDlgBtn.mbYes) == Controls.mrYes))) {
                        // The report file is separate from the rolling log: there is one file per
                        // sent error, named by the current time to the second, with dashes instead
                        // of colons so that the name is a valid file name.
                        s = (SysUtils.ExtractFilePath(Forms.Application.ExeName) + "ErrorLogs\\Error Log " + SysUtils.FormatDateTime("yyyy-mm-dd HH-nn-ss", SysUtils.Now()) + ".Log");
                        // The trailer line is added only now, so it goes into this report file and
                        // the dialog but not into the log written above.
                        sl.Add("Error Log Created By D-Soft Error Report System. Pellarel Code Library.");
                        sl.SaveToFile(s);
                        SendForm = new TSendErrorForm(null);
                        try {
                            SendForm.Caption = this.FDialogTitle;
                            SendForm.Image1.Picture.Bitmap.Assign(this.FLogo);
                            SendForm.ErrorReportMem.Lines.AddStrings(sl);
                            int SendResult;
                            // The form is shown again after each send that returns a nonzero MAPI
                            // result; closing it with anything but Yes sets the result to 0 and
                            // ends the loop.
                            do {
                                if ((SendForm.ShowModal() == Controls.mrYes)) {
                                    SendResult = this.SendMail(SendForm.EditEmail.Text, SendForm.Comments.Text, s);
                                }
                                else {
                                    SendResult = 0;
                                }
                            }
                            while ((SendResult != 0));
                        }
                        finally {
                            // The form was created without an owner, so it is freed here
                            // explicitly, even if SendMail throws.
                            SendForm.Free();
                        }
                    }
                }
                finally {
                    sl.Free();
                    ass.Free();
                }
                // Termination is requested only after logging, prompting and cleanup, so the
                // report is complete even for errors that close the application.
                if (!(Go)) {
                    Forms.Application.Terminate();
                }
            }
        }
        
        /// <summary>
        /// The company name is shown in the prompt question that asks whether to send the report.
        /// </summary>
        [Browsable(true)]
        public string YourCompanyName {
            get {
                string Result = default(string);
                Result = this.FYourCompanyName;
                return Result;
            }
            set {
                this.SetYourCompanyName(value);
            }
        }
        
        /// <summary>
        /// The delegate accessors are synchronized on this instance, so threads reading and writing
        /// the callback take turns.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TCustomErrorLog get_CustomErrorLogFunction() {
            TCustomErrorLog Result = default(TCustomErrorLog);
            Result = this.FCustomErrorLogFunction;
            return Result;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_CustomErrorLogFunction([In] TCustomErrorLog Value) {
            this.SetCustomErrorLogFunction(Value);
        }
        
        /// <summary>
        /// This event wraps a single callback: adding replaces any earlier handler instead of
        /// chaining, and removing clears it only when the same delegate is passed.
        /// </summary>
        public event TCustomErrorLog CustomErrorLogFunction {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.set_CustomErrorLogFunction(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_CustomErrorLogFunction() == value)) {
                    this.set_CustomErrorLogFunction(null);
                }
            }
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TErrorConsoleOut get_ConsoleOut() {
            TErrorConsoleOut Result = default(TErrorConsoleOut);
            Result = this.FConsoleOut;
            return Result;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_ConsoleOut([In] TErrorConsoleOut Value) {
            this.SetConsoleOut(Value);
        }
        
        /// <summary>
        /// ConsoleOut follows the same single-handler pattern: add replaces the handler, and remove
        /// clears it only on a match.
        /// </summary>
        public event TErrorConsoleOut ConsoleOut {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.set_ConsoleOut(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_ConsoleOut() == value)) {
                    this.set_ConsoleOut(null);
                }
            }
        }
        
        /// <summary>
        /// This is the caption given to the send dialog each time it opens.
        /// </summary>
        [Browsable(true)]
        public string DialogTitle {
            get {
                string Result = default(string);
                Result = this.FDialogTitle;
                return Result;
            }
            set {
                this.SetDialogTitle(value);
            }
        }
        
        /// <summary>
        /// The setter only swaps the reference, and Dispose frees whichever object is held at that
        /// time.
        /// </summary>
        [Browsable(true)]
        public TSDEmailData EmailConfig {
            get {
                TSDEmailData Result = default(TSDEmailData);
                Result = this.FEmailConfig;
                return Result;
            }
            set {
                this.SetEmailConfig(value);
            }
        }
        
        /// <summary>
        /// Setting Enabled at run time installs or removes ProssesError as the application's
        /// handler through SetEnabled.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(((short)(-1)))]
        public bool Enabled {
            get {
                bool Result = default(bool);
                Result = this.FEnabled;
                return Result;
            }
            set {
                this.SetEnabled(value);
            }
        }
        
        /// <summary>
        /// The path is relative to the executable's folder; LogError creates only its last folder
        /// level.
        /// </summary>
        [Browsable(true)]
        public string ErrorLogName {
            get {
                string Result = default(string);
                Result = this.FErrorLogName;
                return Result;
            }
            set {
                this.SetErrorLogName(value);
            }
        }
        
        /// <summary>
        /// LastError is null until the first exception reaches ProssesError and then holds the most
        /// recent one.
        /// </summary>
        [Browsable(true)]
        public Exception LastError {
            get {
                Exception Result = default(Exception);
                Result = this.FLastError;
                return Result;
            }
        }
        
        /// <summary>
        /// This is the sender passed with that exception, which can be null.
        /// </summary>
        [Browsable(true)]
        public object LastErrorSender {
            get {
                object Result = default(object);
                Result = this.FLastErrorSender;
                return Result;
            }
        }
        
        /// <summary>
        /// Holds the construction time until the first error, then the time of the latest one.
        /// </summary>
        [Browsable(true)]
        public TDateTime LastErrorTimeStamp {
            get {
                TDateTime Result = default(TDateTime);
                Result = this.FLastErrorTimeStamp;
                return Result;
            }
        }
        
        /// <summary>
        /// The send dialog copies this bitmap into its image with Assign each time it opens.
        /// </summary>
        [Browsable(true)]
        public TBitmap Logo {
            get {
                TBitmap Result = default(TBitmap);
                Result = this.FLogo;
                return Result;
            }
            set {
                this.SetLogo(value);
            }
        }
        
        /// <summary>
        /// This is the line threshold for LogError's rollover. A value of 0 makes every call on an
        /// existing log attempt a rollover, since any line count is at least 0.
        /// </summary>
        [DefaultValue(5000)]
        [Browsable(true)]
        public uint MaxLineCountInErrorLog {
            get {
                uint Result = default(uint);
                Result = this.FMaxLineCountInErrorLog;
                return Result;
            }
            set {
                this.SetMaxLineCountInErrorLog(value);
            }
        }
        
        /// <summary>
        /// Same synchronized single-handler accessors as CustomErrorLogFunction.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public TErrorEvent get_OnError() {
            TErrorEvent Result = default(TErrorEvent);
            Result = this.FOnError;
            return Result;
        }
        
        [MethodImpl(MethodImplOptions.Synchronized)]
        public void set_OnError([In] TErrorEvent Value) {
            this.SetOnError(Value);
        }
        
        public event TErrorEvent OnError {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add {
                this.set_OnError(value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove {
                if ((this.get_OnError() == value)) {
                    this.set_OnError(null);
                }
            }
        }
        
        /// <summary>
        /// Together with ProductVar, this appears in the report and in the mail note.
        /// </summary>
        [Browsable(true)]
        public string ProductName {
            get {
                string Result = default(string);
                Result = this.FProductName;
                return Result;
            }
            set {
                this.SetProductName(value);
            }
        }
        
        [Browsable(true)]
        public string ProductVar {
            get {
                string Result = default(string);
                Result = this.FProductVar;
                return Result;
            }
            set {
                this.SetProductVar(value);
            }
        }
        
        /// <summary>
        /// When false, ProssesError still logs and still calls the console callback, but it never
        /// asks the user or sends mail.
        /// </summary>
        [DefaultValue(((short)(-1)))]
        [Browsable(true)]
        public bool SendError {
            get {
                bool Result = default(bool);
                Result = this.FSendError;
                return Result;
            }
            set {
                this.SetSendError(value);
            }
        }
        
        /// <summary>
        /// Chooses between the custom callback and LogError; for any one error only one of them is
        /// used.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(((short)(0)))]
        public bool UseCustomErrorLoging {
            get {
                bool Result = default(bool);
                Result = this.FUseCustomErrorLoging;
                return Result;
            }
            set {
                this.SetUseCustomErrorLoging(value);
            }
        }
        
        /// <summary>
        /// From here on, members forward to TComponentHelper, TPersistentHelper or TObjectHelper,
        /// passing this instance, so the class gets standard component behaviour without logic of
        /// its own.
        /// </summary>
        [return: TComponentName()]
        protected internal string GetName() {
            return TComponentHelper.GetName(this);
        }
        
        [SpecialName()]
        [return: TComponentName()]
        public string get_Name() {
            string Result = default(string);
            Result = this.GetName();
            return Result;
        }
        
        protected internal virtual void SetName([In] [TComponentName()] string NewName) {
            TComponentHelper.SetName(this, NewName);
        }
        /// <summary>
        /// Explicit interface members call the protected virtual methods, so a subclass override is
        /// also reached through IComponentDesign or IPersistent.
        /// </summary>
        void IComponentDesign.SetName(string NewName) {
            this.SetName(NewName);
        }
        
        [SpecialName()]
        public void set_Name([In] [TComponentName()] string NewName) {
            this.SetName(NewName);
        }
        
        public bool stored_Name() {
            return TComponentHelper.stored_Name(this);
        }
        
        /// <summary>
        /// The Tag value is stored by the helper, not in a field of this class.
        /// </summary>
        [return: Variant()]
        protected internal object GetTag() {
            return TComponentHelper.GetTag(this);
        }
        
        [Variant()]
        [Browsable(true)]
        public object Tag {
            [return: Variant()]
            get {
                object Result = default(object);
                Result = this.GetTag();
                return Result;
            }
            [param: Variant()]
            set {
                this.SetTag(value);
            }
        }
        
        protected internal void SetTag([Variant()] object Value) {
            TComponentHelper.SetTag(this, Value);
        }
        
        protected internal void ChangeName([In] [TComponentName()] string NewName) {
            TComponentHelper.ChangeName(this, NewName);
        }
        
        protected internal virtual void DefineProperties(TFiler Filer) {
            TComponentHelper.DefineProperties(this, Filer);
        }
        void IPersistent.DefineProperties(TFiler Filer) {
            this.DefineProperties(Filer);
        }
        
        protected internal virtual void GetChildren(TGetChildProc Proc, Component Root) {
            TComponentHelper.GetChildren(this, Proc, Root);
        }
        void IComponentDesign.GetChildren(TGetChildProc Proc, Component Root) {
            this.GetChildren(Proc, Root);
        }
        
        protected internal virtual Component GetChildOwner() {
            return TComponentHelper.GetChildOwner(this);
        }
        Component IComponentDesign.GetChildOwner() {
            return this.GetChildOwner();
        }
        
        protected internal virtual Component GetChildParent() {
            return TComponentHelper.GetChildParent(this);
        }
        Component IComponentDesign.GetChildParent() {
            return this.GetChildParent();
        }
        
        protected internal virtual MarshalByRefObject GetOwner() {
            return TComponentHelper.GetOwner(this);
        }
        MarshalByRefObject IPersistent.GetOwner() {
            return this.GetOwner();
        }
        
        protected internal TComponentSite GetSiteObject() {
            return TComponentHelper.GetSiteObject(this);
        }
        
        protected internal void HandleDisposed(object Sender, EventArgs Args) {
            TComponentHelper.HandleDisposed(this, Sender, Args);
        }
        
        protected internal virtual void Loaded() {
            TComponentHelper.Loaded(this);
        }
        void IComponentDesign.Loaded() {
            this.Loaded();
        }
        
        protected internal virtual void Notification(Component AComponent, TOperation Operation) {
            TComponentHelper.Notification(this, AComponent, Operation);
        }
        void IComponentDesign.Notification(Component AComponent, TOperation Operation) {
            this.Notification(AComponent, Operation);
        }
        
        protected internal virtual void PaletteCreated() {
            TComponentHelper.PaletteCreated(this);
        }
        void IComponentDesign.PaletteCreated() {
            this.PaletteCreated();
        }
        
        protected internal virtual void ReadState(TReader Reader) {
            TComponentHelper.ReadState(this, Reader);
        }
        void IComponentDesign.ReadState(TReader Reader) {
            this.ReadState(Reader);
        }
        
        protected internal void SetAncestor(bool Value) {
            TComponentHelper.SetAncestor(this, Value);
        }
        
        /// <summary>
        /// SetChildren defaults to true when callers leave it out, so the designing flag then
        /// spreads to child components too.
        /// </summary>
        protected internal void SetDesigning(bool Value, [DefaultParameterValue(true)] bool SetChildren) {
            TComponentHelper.SetDesigning(this, Value, SetChildren);
        }
        
        protected internal void SetInline(bool Value) {
            TComponentHelper.SetInline(this, Value);
        }
        
        protected internal void SetDesignInstance(bool Value) {
            TComponentHelper.SetDesignInstance(this, Value);
        }
        
        protected internal virtual void SetChildOrder(Component Child, int Order) {
            TComponentHelper.SetChildOrder(this, Child, Order);
        }
        void IComponentDesign.SetChildOrder(Component Child, int Order) {
            this.SetChildOrder(Child, Order);
        }
        
        protected internal virtual void Updating() {
            TComponentHelper.Updating(this);
        }
        void IComponentDesign.Updating() {
            this.Updating();
        }
        
        protected internal virtual void Updated() {
            TComponentHelper.Updated(this);
        }
        void IComponentDesign.Updated() {
            this.Updated();
        }
        
        protected internal virtual void ValidateRename(Component AComponent, [In] string CurName, [In] string NewName) {
            TComponentHelper.ValidateRename(this, AComponent, CurName, NewName);
        }
        void IComponentDesign.ValidateRename(Component AComponent, string CurName, string NewName) {
            this.ValidateRename(AComponent, CurName, NewName);
        }
        
        protected internal virtual void ValidateContainer(Component AComponent) {
            TComponentHelper.ValidateContainer(this, AComponent);
        }
        void IComponentDesign.ValidateContainer(Component AComponent) {
            this.ValidateContainer(AComponent);
        }
        
        protected internal virtual void ValidateInsert(Component AComponent) {
            TComponentHelper.ValidateInsert(this, AComponent);
        }
        void IComponentDesign.ValidateInsert(Component AComponent) {
            this.ValidateInsert(AComponent);
        }
        
        protected internal virtual void WriteState(TWriter Writer) {
            TComponentHelper.WriteState(this, Writer);
        }
        void IComponentDesign.WriteState(TWriter Writer) {
            this.WriteState(Writer);
        }
        
        /// <summary>
        /// These public component operations act on this instance's owned components and
        /// notifications through the helper.
        /// </summary>
        public void DestroyComponents() {
            TComponentHelper.DestroyComponents(this);
        }
        
        public void Destroying() {
            TComponentHelper.Destroying(this);
        }
        
        public virtual bool ExecuteAction(TBasicAction Action) {
            return TComponentHelper.ExecuteAction(this, Action);
        }
        
        public Component FindComponent([In] string AName) {
            return TComponentHelper.FindComponent(this, AName);
        }
        
        public void FreeNotification(Component AComponent) {
            TComponentHelper.FreeNotification(this, AComponent);
        }
        
        public void RemoveFreeNotification(Component AComponent) {
            TComponentHelper.RemoveFreeNotification(this, AComponent);
        }
        
        public TComponentEnumerator GetEnumerator() {
            return TComponentHelper.GetEnumerator(this);
        }
        
        public virtual Component GetParentComponent() {
            return TComponentHelper.GetParentComponent(this);
        }
        
        public virtual string GetNamePath() {
            return TComponentHelper.GetNamePath(this);
        }
        
        public virtual bool HasParent() {
            return TComponentHelper.HasParent(this);
        }
        
        public void InsertComponent(Component AComponent) {
            TComponentHelper.InsertComponent(this, AComponent);
        }
        
        public void RemoveComponent(Component AComponent) {
            TComponentHelper.RemoveComponent(this, AComponent);
        }
        
        public virtual void SetParentComponent(Component Value) {
            TComponentHelper.SetParentComponent(this, Value);
        }
        
        public void SetSubComponent(bool IsSubComponent) {
            TComponentHelper.SetSubComponent(this, IsSubComponent);
        }
        
        public virtual bool UpdateAction(TBasicAction Action) {
            return TComponentHelper.UpdateAction(this, Action);
        }
        
        public bool IsImplementorOf([In] [IInterface()] object I) {
            return TComponentHelper.IsImplementorOf(this, I);
        }
        
        public bool ReferenceInterface([In] [IInterface()] object I, TOperation Operation) {
            return TComponentHelper.ReferenceInterface(this, I, Operation);
        }
        
        /// <summary>
        /// These static helpers act on the component passed in, not on this instance.
        /// </summary>
        public static void ChangeComponentName(Component Instance, [In] string NewName) {
            TComponentHelper.ChangeComponentName(Instance, NewName);
        }
        
        public static void SetComponentParent(Component Instance, Component Parent) {
            TComponentHelper.SetComponentParent(Instance, Parent);
        }
        
        protected internal virtual void AssignTo(MarshalByRefObject Dest) {
            TPersistentHelper.AssignTo(this, Dest);
        }
        void IPersistent.AssignTo(MarshalByRefObject Dest) {
            this.AssignTo(Dest);
        }
        
        public virtual void Assign(MarshalByRefObject Source) {
            TPersistentHelper.Assign(this, Source);
        }
        
        public virtual IDesignerNotify GetRootDesigner() {
            return TPersistentHelper.GetRootDesigner(this);
        }
        
        /// <summary>
        /// Free goes through TObjectHelper, which in turn reaches Dispose when this object is
        /// released.
        /// </summary>
        public void Free() {
            TObjectHelper.Free(this);
        }
        
        [return: TAliasType(typeof(ClassMetaType))]
        public ClassMetaType ClassType() {
            return TObjectHelper.ClassType(this);
        }
        
        /// <summary>
        /// The class-level members take a MetaClass as Self, the class reference that stands in for
        /// the type.
        /// </summary>
        public static string ClassName(MetaClass Self) {
            return TObjectHelper.ClassName(Self);
        }
        
        public static bool ClassNameIs(MetaClass Self, [In] string Name) {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        
        [return: TAliasType(typeof(ClassMetaType))]
        public static ClassMetaType ClassParent(MetaClass Self) {
            return TObjectHelper.ClassParent(Self);
        }
        
        public static Type ClassInfo(MetaClass Self) {
            return TObjectHelper.ClassInfo(Self);
        }
        
        public static bool InheritsFrom(MetaClass Self, ClassMetaType AClass) {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        public static System.Reflection.MemberInfo MethodAddress(MetaClass Self, [In] string AName) {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        
        public static string MethodName(MetaClass Self, System.Reflection.MemberInfo ACode) {
            return TObjectHelper.MethodName(Self, ACode);
        }
        
        public object FieldAddress([In] string AName) {
            return TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Dispatch(ref object Message) {
            TObjectHelper.Dispatch(this, ref Message);
        }
        
        [global::System.Runtime.InteropServices.ComVisible(false)]
        [global::System.CLSCompliant(false)]
        public partial class MetaClass : ClassMetaType {
            
            /// <summary>
            /// Shared class reference for TErrorReportSystem, built once by the static constructor.
            /// </summary>
            public static MetaClass Prototype;
            
            public MetaClass() {
                // The type handle ties this class reference to TErrorReportSystem, so helpers
                // reading it resolve to this component type.
                this.FInstanceTypeHandle = typeof(TErrorReportSystem).TypeHandle;
            }
            
            static MetaClass() {
                Prototype = new TErrorReportSystem.MetaClass();
            }
            
            /// <summary>
            /// Creating through the class reference runs the normal constructor, so the
            /// one-instance check applies here too and throws if an instance already exists.
            /// </summary>
            public virtual object CreateInstance(Component AOwner) {
                object Result = default(object);
                Result = new TErrorReportSystem(AOwner);
                return Result;
            }
            
            /// <summary>
            /// Forwards registry updates to TComponentHelper together with this class reference and
            /// the given identifiers.
            /// </summary>
            protected internal virtual void UpdateRegistry(bool Register, [In] string ClassID, [In] string ProgID) {
                TComponentHelper.UpdateRegistry(this, Register, ClassID, ProgID);
            }
        }
    }
}
