/*
 * Exercises the error report component with its dialogs off: the application's exception handler
 * writes the log, SendMail builds a mail through MAPI, and LogError archives the log once it grows
 * long. The constructor points HOME and the working directory at a temporary folder, where sent
 * mail lands in an Outbox folder. Dispose restores both and the old exception handler, and removes
 * the ErrorLogs folder beside the executable.
 */
using Borland.Delphi;
using System;
using System.IO;
using System.Linq;
using Borland.Vcl;
using Borland.Vcl.Units;
using NorteNix.LANVATO.NoneVis;
using Xunit;

namespace MultiZoneClockDotNet.Tests
{
	/// <summary>The error report component, its log and its mail through the MAPI32 stand-in (no dialogs: SendError off, SendMail called as the send form's Send does).</summary>
	public class ErrorReportTests : IDisposable
	{
		/// <summary>
		/// Makes the component's protected members callable from the tests.
		/// </summary>
		class ReportSystem : TErrorReportSystem
		{
			public ReportSystem() : base(null) { }
			public int Mail(string Email, string Comments, string FileName) { return SendMail(Email, Comments, FileName); }
			public void Log(TStringList Lines) { LogError(Lines); }
			public string MapiError(int Code) { return GetMAPIError(Code); }
		}

		readonly string Dir = Path.Combine(Path.GetTempPath(), "mzc-err-" + Guid.NewGuid().ToString("N"));
		readonly string Logs = SysUtils.NativePath(SysUtils.ExtractFilePath(Forms.Application.ExeName) + "ErrorLogs");
		/// <summary>
		/// Saved so Dispose can put them back, since the constructor changes both for the whole
		/// test.
		/// </summary>
		readonly string OldDir = Directory.GetCurrentDirectory(), OldHome = Environment.GetEnvironmentVariable("HOME");
		readonly TExceptionEvent OldHandler = Forms.Application.OnException;
		readonly ReportSystem Report;

		public ErrorReportTests()
		{
			Directory.CreateDirectory(Dir);
			Directory.CreateDirectory(Logs);
			Environment.SetEnvironmentVariable("HOME", Dir);
			Directory.SetCurrentDirectory(Dir);
			Report = new ReportSystem();
			Report.SendError = false;
			Report.EmailConfig.TargetName = "Multi Zone Clock";
			Report.EmailConfig.TargetAddr = "errors@example.com";
		}

		public void Dispose()
		{
			Report.Free();
			Forms.Application.OnException = OldHandler;
			Directory.SetCurrentDirectory(OldDir);
			Environment.SetEnvironmentVariable("HOME", OldHome);
			Directory.Delete(Logs, true);
			Directory.Delete(Dir, true);
		}

		[Fact]
		public void AnUnhandledErrorIsLoggedAndMailedWithTheLogAttached()
		{
			// As on a fresh install, the ErrorLogs folder is not there yet.
			Directory.Delete(Logs, true);
			Forms.Application.HandleException(null, new InvalidOperationException("Database.mdb is unreadable"));
			string Log = Path.Combine(Logs, "Errors.Log");
			// The handler made the missing folder and the log, and wrote the exception's type and
			// message into it.
			Assert.Contains("System.InvalidOperationException: Database.mdb is unreadable", File.ReadAllText(Log));

			// 0 is success.
			Assert.Equal(0, Report.Mail("user@example.org", "It broke at start.", SysUtils.ExtractFilePath(Forms.Application.ExeName) + "ErrorLogs\\Errors.Log"));
			string Mail = File.ReadAllText(Directory.GetFiles(Path.Combine(Dir, "Outbox"), "*.eml").Single());
			Assert.Contains("To: \"Multi Zone Clock\" <errors@example.com>", Mail);
			Assert.Contains("E-mail : user@example.org", Mail);
			Assert.Contains("It broke at start.", Mail);
			Assert.Contains("filename=\"Errors.Log\"", Mail);
			// The attachment's body begins after the first blank line following its filename and
			// ends at the next boundary line.
			string[] Base64 = Mail.Substring(Mail.IndexOf("filename=\"Errors.Log\"")).Split(new[] { "\r\n\r\n" }, 2, StringSplitOptions.None)[1].Split(new[] { "\r\n--" }, StringSplitOptions.None);
			Assert.Equal(File.ReadAllBytes(Log), Convert.FromBase64String(Base64[0]));
		}

		[Fact]
		public void TheLogIsArchivedOnceItHoldsMaxLineCountLines()
		{
			string Log = Path.Combine(Logs, "Errors.Log");
			// These 4999 lines plus the two reports below make 5001, which still stay in one file.
			File.WriteAllLines(Log, Enumerable.Range(1, 4999).Select(I => "line " + I));
			TStringList Lines = new TStringList();
			Lines.Add("report A");
			Lines.Add("report B");
			Report.Log(Lines);
			Assert.Equal(5001, File.ReadAllLines(Log).Length);
			Assert.Single(Directory.GetFiles(Logs));

			// The next report finds the log full: its 5001 lines move to an "Error Log Until" file
			// and the log restarts with just this report.
			Report.Log(Lines);
			Assert.Equal(new[] { "report A", "report B" }, File.ReadAllLines(Log));
			string Archive = Directory.GetFiles(Logs, "Error Log Until *.Log").Single();
			Assert.Equal(5001, File.ReadAllLines(Archive).Length);
		}

		[Fact]
		public void MapiCodesAreNamedAndSevenIsUnknown()
		{
			// A missing attachment makes Mail fail with the code named "Attachment not found".
			Assert.Equal("Attachment not found", Report.MapiError(Report.Mail("user@example.org", "", Dir + "\\missing.Log")));
			Assert.Equal("User cancelled request", Report.MapiError(1));
			Assert.Equal("Unknown Error Code: 7", Report.MapiError(7));
			Assert.Equal("Not supported", Report.MapiError(26));
			Assert.Equal("Unknown Error Code: 27", Report.MapiError(27));
		}
	}
}
