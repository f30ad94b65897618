/*
 * Declares an internal value type with three integer bias fields and two _SYSTEMTIME values, and
 * no behaviour of its own.
 */
using System.Drawing;
using System.Drawing.Imaging;

using NorteNix.Core.Classes.BasicClasses;

using NorteNix.Vcl.WinControls;

using Borland.Delphi.Classes;
using Borland.Delphi.System;
using Borland.Delphi.Units;

using Borland.Vcl;
using Borland.Vcl.Classes;
using Borland.Vcl.Units;

using Graphics = System.Drawing.Graphics;
using Size = System.Drawing.Size;
using Point = System.Drawing.Point;
using Color = System.Drawing.Color;

namespace Lib
{
  /// <summary>
  /// C# lays structs out sequentially by default, so the three int biases come first in memory and
  /// the two dates follow them.
  /// </summary>
  internal struct RegTimeZoneInfo
  {
    public int Bias;
    public int StandardBias;
    public int DaylightBias;
    public _SYSTEMTIME StandardDate;
    public _SYSTEMTIME DaylightDate;
  }
}
