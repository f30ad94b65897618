/*
 * Declares two byte-sized enumerations for text painting and image placement; each ends with an
 * alias that shares its first member's value of zero.
 */
namespace NorteNix.Core.Classes {
using ShlObj;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Vcl;

[TUnitName("NorteNix.Core.Classes.ComplexClasses")]
  public enum TextPaintMode : byte
  {
    tpmSolid,
    tpmTexture,
    tpmGrident,
    tpmHatch,
    psNormal = tpmSolid
  }

[TUnitName("NorteNix.Core.Classes.ComplexClasses")]
  public enum TImagePosition : byte
  {
    ipLeft,
    ipCenter,
    ipRight,
    ipClipText = ipLeft
  }
}
