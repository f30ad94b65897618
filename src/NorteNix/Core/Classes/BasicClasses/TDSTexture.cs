/*
 * Holds a bitmap and a wrap mode, and builds a GDI+ TextureBrush from them only when the brush is
 * read. Setters and Assign change state inside a BeginUpdate/EndUpdate pair. The overridden
 * EndUpdate clears BrushOK when the update count returns to zero, so the next GDIPBrush read calls
 * MakeBrush. MakeBrush frees the previous image and brush before building new ones. Dispose frees
 * the image, the brush and the bitmap once.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;

namespace NorteNix.Core.Classes.BasicClasses {
  [TUnitName("NorteNix.Core.Classes.BasicClasses.DSTexture")]
  public partial class TDSTexture : TDSMiniProperty, IDisposable {
    /// <summary>
    /// Bitmap owned by this object. It is created in the constructor and freed in Dispose, and
    /// setters load into it with Assign instead of replacing the reference.
    /// </summary>
    internal TBitmap FTexture;
    internal WrapMode FTextureWrapMode;
    internal TextureBrush FGDIPBrush;
    /// <summary>
    /// GDI+ image built from FTexture's handle. It is kept for as long as the brush made from it
    /// and is freed together with that brush.
    /// </summary>
    internal Image IntGpImage;
    /// <summary>
    /// True while FGDIPBrush matches the current bitmap and wrap mode, or after a failed build. The
    /// constructor and EndUpdate set it to false.
    /// </summary>
    internal bool BrushOK;

    internal void SetTexture([In] TBitmap Value) {
      this.BeginUpdate();
      try {
        this.FTexture.Assign(Value);
      }
      finally {
      }
      this.EndUpdate();
    }

    internal void SetWrapMode([In] WrapMode Value) {
      this.BeginUpdate();
      this.FTextureWrapMode = Value;
      this.EndUpdate();
    }

    internal TextureBrush GetGDIPBrush() {
      // The brush is built here on first read after any change, so several changes made inside one
      // update pair cost a single rebuild.
      if (!this.BrushOK) {
        this.MakeBrush();
      }
      TextureBrush result = this.FGDIPBrush;
      return result;
    }

    /// <summary>
    /// The empty update pair makes a sub-component change go through EndUpdate, which marks the
    /// brush for rebuilding once no outer update is open.
    /// </summary>
    protected internal virtual void SubComponentChange([In] object Sender) {
      this.BeginUpdate();
      this.EndUpdate();
    }

    /// <summary>
    /// Rebuilds the GDI+ image and brush from the current bitmap, freeing the old ones first. If
    /// building fails, the exception is swallowed, but BrushOK is still set to true, so a null
    /// brush keeps being returned until the next change.
    /// </summary>
    protected internal void MakeBrush() {
      try {
        TObjectHelper.Free((object) this.IntGpImage);
        TObjectHelper.Free((object) this.FGDIPBrush);
        this.IntGpImage = (Image)null;
        this.FGDIPBrush = (TextureBrush)null;
        // The wrap mode is read when the brush is built, so a later wrap-mode change only takes
        // effect after EndUpdate clears BrushOK and the brush is rebuilt.
        this.IntGpImage = Image.FromHbitmap((IntPtr) this.FTexture.Handle);
        this.FGDIPBrush = new TextureBrush(this.IntGpImage, this.TextureWrapMode);
      }
      catch (Exception _) {
        object E = _;
        if (_ is RuntimeWrappedException) {
          E = ((RuntimeWrappedException) _).WrappedException;
        }
        Borland.Delphi.Units.System.ExceptionObject = E;
        Borland.Delphi.Units.System.ExceptionObject = (object)null;
      }
      this.BrushOK = true;
    }

    public override void Assign([In] MarshalByRefObject Source) {
      this.BeginUpdate();
      try {
        base.Assign(Source);
        // Only a TDSTexture source supplies a bitmap and a wrap mode. Any other source is handled
        // by base.Assign alone.
        if (Source is TDSTexture) {
          TDSTexture Texture = (TDSTexture) Source;
          this.FTexture.Assign((MarshalByRefObject) Texture.FTexture);
          this.FTextureWrapMode = Texture.FTextureWrapMode;
        }
      }
      finally {
        this.EndUpdate();
      }
    }

    public TDSTexture() {
      this.BeginUpdate();
      this.BrushOK = false;
      // Tile has the value 0 in WrapMode, which matches the DefaultValue(0) on TextureWrapMode.
      this.FTextureWrapMode = WrapMode.Tile;
      this.FTexture = new TBitmap();
      this.FGDIPBrush = (TextureBrush)null;
      this.IntGpImage = (Image)null;
      this.EndUpdate();
    }

    public virtual void Dispose() {
      // The flag makes a second Dispose call do nothing, so the bitmap and the GDI+ objects are
      // freed only once.
      if (!this.Disposed_) {
        TObjectHelper.Free((object) this.IntGpImage);
        TObjectHelper.Free((object) this.FGDIPBrush);
        this.FTexture.Free();
        this.Disposed_ = true;
      }
    }

    public override void EndUpdate() {
      base.EndUpdate();
      // Only the outermost EndUpdate invalidates the brush. With two nested BeginUpdate calls, the
      // first EndUpdate leaves the count at 1 and BrushOK unchanged, and the second brings it to 0
      // and clears BrushOK.
      if (this.UpdateCount == 0U) {
        this.BrushOK = false;
      }
    }

    public override bool IsEqual(TDSMiniProperty Compare) {
      // Returns false for every input, including this same instance.
      bool result = false;
      return result;
    }

    [Browsable(false)]
    public TextureBrush GDIPBrush {
      get {
        TextureBrush result = this.GetGDIPBrush();
        return result;
      }
    }

    [Browsable(true)]
    public TBitmap Texture {
      get {
        TBitmap result = this.FTexture;
        return result;
      }
      [param: In]
      set {
        this.SetTexture(value);
      }
    }

    [Browsable(true)]
    [DefaultValue(0)]
    public WrapMode TextureWrapMode {
      get {
        WrapMode result = this.FTextureWrapMode;
        return result;
      }
      [param: In]
      set {
        this.SetWrapMode(value);
      }
    }

    [ComVisible(false)]
    [CLSCompliant(false)]
    public partial class TextureClass : TDSMiniProperty.MiniPropertyClass {
      public static TextureClass DSTexturePrototype;
      public TextureClass() {
        this.FInstanceTypeHandle = typeof (TDSTexture).TypeHandle;
        this.FClassParent = TDSMiniProperty.MiniPropertyClass.Prototype;
      }

      static TextureClass() {
        DSTexturePrototype = new TDSTexture.TextureClass();
      }

      public override object CreateInstance() {
        object result = new TDSTexture();
        return result;
      }
    }
  }
}
