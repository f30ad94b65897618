/*
 * Declares a parameterless callback type that yields a TDateTime value.
 */
namespace NorteNix.Vcl {
using ShlObj;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using NorteNix.Core.Classes;
using NorteNix.LANVATO.NoneVis;

[TUnitName("NorteNix.Vcl.ClockBase")]
public delegate TDateTime TGetTime();
}
