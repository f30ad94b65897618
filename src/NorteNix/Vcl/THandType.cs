/*
 * Declares a byte-sized enumeration of three hand kinds, numbered 0 to 2 in declaration order.
 */
namespace NorteNix.Vcl {
using ShlObj;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;
using NorteNix.Core.Classes;
using NorteNix.LANVATO.NoneVis;

[TUnitName("NorteNix.Vcl.AnalogClock")]
public enum THandType : byte
{
  htHourHand,
  htMiniteHand,
  htSecHand
}
}
