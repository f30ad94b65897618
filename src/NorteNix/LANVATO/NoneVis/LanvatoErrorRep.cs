/*
 * Declares delegate types for error reporting; none returns a value, and each receives an
 * exception, a TStringList, or both.
 */
namespace NorteNix.LANVATO.NoneVis {
using System;
using ShlObj;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;

[TUnitName("NorteNix.LANVATO.NoneVis.ErrorReportSystem")]
public delegate void TCustomErrorLog(Object Sender, Exception E);

[TUnitName("NorteNix.LANVATO.NoneVis.ErrorReportSystem")]
public delegate void TErrorConsoleOut(TStringList ErrorOut);

/// <summary>
/// Adds an IsContinuable flag alongside the exception and list.
/// </summary>
[TUnitName("NorteNix.LANVATO.NoneVis.ErrorReportSystem")]
public delegate void TErrorEvent(Object Sender, Exception E, bool IsContinuable, TStringList ErrorOut);

}
