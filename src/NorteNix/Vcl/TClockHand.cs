/*
 * Computes the position of one hand of an analog clock owned by a TDSAnalogClock. Every setter,
 * timer tick and bitmap change runs inside a BeginUpdate/EndUpdate pair. EndUpdate calls Process
 * only at the outermost level, so nested changes lead to one recalculation. Process reads the time
 * from the ReadTime handler or from Now, turns it into an angle for the hour, minute or second
 * hand, and stores the rotated top-left corner of the hand bitmap in TopPoint. The timer interval
 * follows from HandType and Steps and sets how often the hand is recalculated.
 */
#region uses

using Borland.Delphi;
using Borland.Delphi.Classes;
using Borland.Delphi.Units;
using Borland.Vcl;
using NorteNix.Core.Classes.ComplexClasses;
using System;
using System.Drawing;
using NorteNix.Vcl.Units;
#endregion
namespace NorteNix.Vcl
{
	[Borland.Delphi.TUnitNameAttribute("NorteNix.Vcl.AnalogClock")]
	public class TClockHand: NorteNix.Core.Classes.ComplexClasses.TDSProperty, IDisposable
	{
		/// <summary>
		/// FCenterPoint is the distance down the unrotated hand bitmap, from its top edge to the
		/// clock's pivot. FAngle is in degrees, clockwise from twelve.
		/// </summary>
		internal Single FCenterPoint, FAngle;
		internal Borland.Vcl.TBitmap FHand;
		internal THandType FHandType;
		internal Byte FSteps;
		internal TGetTime FReadTime;
		internal Boolean FVisible;
		internal TTimer Timer;
		internal System.Drawing.PointF FTopPoint;
		
		internal void SetCenterPoint([System.Runtime.InteropServices.In] Single Value)
		{
			this.BeginUpdate();
			FCenterPoint = Value;
			this.EndUpdate();
		}
		
		internal void SetHand([System.Runtime.InteropServices.In] Borland.Vcl.TBitmap Value)
		{
			this.BeginUpdate();
			// Assign raises the bitmap's OnChange, whose nested Begin/End pair does not recompute
			// because the outer update is still open. ImageChange then prepares the new image.
			FHand.Assign(Value);
			this.ImageChange(FHand);
			this.EndUpdate();
		}
		
		internal void SetHandType([System.Runtime.InteropServices.In] THandType Value)
		{
			this.BeginUpdate();
			FHandType = Value;
			// Steps 0 stops the timer. Otherwise the interval is the hand's sweep period divided
			// by Steps: for an hour hand with Steps 2, 1800000 / 2 = 900000 ms.
			this.Timer.Enabled = (this.Steps > 0);
			if (this.Steps > 0)
			{
				switch (Value)
				{
					case THandType.htHourHand: this.Timer.Interval = 60u * 60 * 1000 / 2 / this.Steps; break;
					case THandType.htMiniteHand: this.Timer.Interval = 60u * 1000 / this.Steps; break;
					case THandType.htSecHand: this.Timer.Interval = 1000u / this.Steps; break;
				}
			}
			this.EndUpdate();
		}
		
		internal void SetSteps([System.Runtime.InteropServices.In] Byte Value)
		{
			this.BeginUpdate();
			FSteps = Value;
			// Same calculation as SetHandType, keyed by the stored hand type: a second hand with
			// Steps 4 ticks every 1000 / 4 = 250 ms.
			this.Timer.Enabled = (this.Steps > 0);
			if (this.Steps > 0)
			{
				switch (FHandType)
				{
					case THandType.htHourHand: this.Timer.Interval = 60u * 60 * 1000 / 2 / this.Steps; break;
					case THandType.htMiniteHand: this.Timer.Interval = 60u * 1000 / this.Steps; break;
					case THandType.htSecHand: this.Timer.Interval = 1000u / this.Steps; break;
				}
			}
			this.EndUpdate();
		}
		
		internal void SetReadTime([System.Runtime.InteropServices.In] TGetTime Value)
		{
			this.BeginUpdate();
			FReadTime = Value;
			this.EndUpdate();
		}
		
		internal void SetVisible([System.Runtime.InteropServices.In] Boolean Value)
		{
			this.BeginUpdate();
			FVisible = Value;
			this.EndUpdate();
		}
		
		/// <summary>
		/// An empty update pair, which only makes EndUpdate recompute the angle and position from
		/// the current time.
		/// </summary>
		protected internal void TimerTic(System.Object Sender)
		{
			this.BeginUpdate();
			this.EndUpdate();
		}
		
		protected internal override void SubPrpertyChange(System.Object Sender)
		{
			base.SubPrpertyChange(Sender);
			this.BeginUpdate();
			this.EndUpdate();
		}
		
		protected internal virtual void ImageChange(System.Object Sender)
		{
			this.BeginUpdate();
			// The hand is shown only when the bitmap holds an image. The owner premultiplies its
			// pixels, and the bitmap is marked transparent for drawing.
			Visible = !((TGraphic)FHand).Empty;
			TBitmap B = (TBitmap)Sender;
			((TDSAnalogClock)Borland.Vcl.TComponentHelper.get_Owner(this)).PremultiplyBitmap(B);
			B.Transparent = true;
			this.EndUpdate();
		}
		
		protected internal Byte Steps
		{
			get
			{
				Byte result = FSteps; return result;
			}
			
			[param: System.Runtime.InteropServices.In]
			set
			{
				SetSteps(value);
			}
		}
		
		#region auto generated methods from Delphi constructors - do not modify
		public TClockHand(System.ComponentModel.Component AOwnwe): base(AOwnwe)
		{
			this.BeginUpdate();
			this.Timer = new TTimer(this);
			{ TTimer ATimer=this.Timer; ATimer.Interval = 10; ATimer.OnTimer = new Borland.Vcl.TNotifyEvent(this.TimerTic); }
			this.FHand = new TBitmap();
			((TGraphic)this.FHand).OnChange = new Borland.Vcl.TNotifyEvent(this.SubPrpertyChange);
			this.FCenterPoint = 0;
			// FSteps is set before HandType so that SetHandType sees Steps 1 and replaces the 10
			// ms interval above with 1000 ms for the second hand.
			this.FSteps = 1;this.HandType = NorteNix.Vcl.THandType.htSecHand;
			// Closing the constructor's update pair runs the first Process.
			this.FVisible = true;this.EndUpdate();
		}
		
		#endregion auto generated methods from Delphi constructors
		
		public virtual new void Dispose()
		{
			if (!Disposed_)
			{
				this.Timer.Free();
				((TGraphic)FHand).Free();
				base.Dispose();
				Disposed_ = true;
			}
		}
		
		public virtual void Process()
		{
			Single FX=(float)0;
			Single FY=(float)0;
			// Nothing is recalculated while the owning control is disabled, the hand is hidden or
			// the bitmap is empty. Angle and TopPoint keep their last values.
			if (((Borland.Vcl.TControl)(Borland.Vcl.TCustomControl)Borland.Vcl.TComponentHelper.get_Owner(this)).Enabled)
			{
				if (Visible && FHand!= null)
				{
					if (!((TGraphic)FHand).Empty)
					{
						{
							Borland.Delphi.TDateTime FTime;
							if (FReadTime!=null)
							{
								FTime = FReadTime();
							} else {
								FTime = Borland.Vcl.Units.SysUtils.Now();
							}
							UInt32 FMSec;
							switch (FHandType)
							{
								case NorteNix.Vcl.THandType.htHourHand:
									FMSec = Borland.Vcl.Units.DateUtils.MilliSecondOfTheDay(FTime);
									// The time of day is folded onto a 12-hour dial: 15:00 gives
									// 54000000 - 43200000 = 10800000 ms, times 30 degrees per
									// 3600000 ms = 90 degrees.
									if (FMSec>=12*60*60000)
										FMSec = FMSec -12*60*60000;
									FAngle = (float)(360.0/12/3600/1000*FMSec);
									break;
								case NorteNix.Vcl.THandType.htMiniteHand:
									// 6 degrees per minute, so 15 minutes into the hour (900000
									// ms) gives 90 degrees.
									FAngle =(float)(360.0/3600/1000*Borland.Vcl.Units.DateUtils.MilliSecondOfTheHour(FTime));
									break;
								case NorteNix.Vcl.THandType.htSecHand:
									// 6 degrees per second, so 15000 ms into the minute gives 90
									// degrees.
									FAngle = (float)(6.0/1000 * Borland.Vcl.Units.DateUtils.MilliSecondOfTheMinute(FTime));
									break;
								default:
									FAngle = (float)(6.0/1000 * Borland.Vcl.Units.DateUtils.MilliSecondOfTheMinute(FTime));
									break;
							}
							Double FAngleRad = (double)FAngle/360*Math.PI*2;
							TDSAnalogClock ClockPanel = (TDSAnalogClock)Borland.Vcl.TComponentHelper.get_Owner(this);
							// The top-left corner of the bitmap is rotated about the clock centre.
							// At 90 degrees the tangent term is about 0, which gives FX = cx/2 +
							// CenterPoint and FY = cy/2 - Width/2.
							if (((0<FAngle) && (FAngle<180)) || ((180<FAngle) && (FAngle<360)))
							{
								Double FPByR = FCenterPoint - ((TGraphic)FHand).Width/2.0/Math.Tan(FAngleRad);
								TSize FCS = ClockPanel.ClockSize;
								FX = (float)(FCS.cx/2.0 + FPByR*Math.Sin(FAngleRad));
								TSize FCP = ClockPanel.ClockSize;
								FY =(float)( FCP.cy/2.0 - FPByR*Math.Cos(FAngleRad) - ((TGraphic)FHand).Width/2.0/Math.Sin(FAngleRad));
							}
							// At 0 and 180 degrees the tangent and sine are zero, so these cases
							// use the unrotated and half-turned corners directly.
							if (0==FAngle)
							{
								TSize FCS = ClockPanel.ClockSize;
								FX =(float)( FCS.cx/2.0 - ((TGraphic)FHand).Width/2.0);
								TSize FCP = ClockPanel.ClockSize;
								FY =(float)( FCP.cy/2.0 - FCenterPoint);
							}
							if (180==FAngle)
							{
								TSize FCS = ClockPanel.ClockSize;
								FX = (float)(FCS.cx/2.0 + ((TGraphic)FHand).Width/2.0);
								TSize FCP = ClockPanel.ClockSize;
								FY =(float)( FCP.cy/2.0 + FCenterPoint);
							}
							FTopPoint.X = FX;
							FTopPoint.Y = FY;
						}
					}
				}
			}
		}
		public override void Assign(System.MarshalByRefObject Source)
		{
			this.BeginUpdate();
			try
			{
				base.Assign(Source);
				// A source of another class is ignored, and the finally still closes the update.
				// Steps is copied before HandType, so the timer interval ends up matching both
				// copied values.
				if (!Object.Equals(Borland.Delphi.TObjectHelper.ClassType(Source), this.ClassType()))
				{
					Borland.Delphi.Units.System.ExceptionObject = null;
					return;
				}
				else
				{
					Hand = ((TClockHand)Source).Hand;
					CenterPoint = ((TClockHand)Source).CenterPoint;
					Steps = ((TClockHand)Source).Steps;
					Visible = ((TClockHand)Source).Visible;
					HandType = ((TClockHand)Source).HandType;
					set_ReadTime(((TClockHand)Source).get_ReadTime());
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}
		
		/// <summary>
		/// Copies the same hand settings as Assign but skips the base class's Assign.
		/// </summary>
		public void AssignPublic(System.MarshalByRefObject Source)
		{
			this.BeginUpdate();
			try
			{
				if (!Object.Equals(Borland.Delphi.TObjectHelper.ClassType(Source), this.ClassType()))
				{
					Borland.Delphi.Units.System.ExceptionObject = null;
					return;
				}
				else
				{
					Hand = ((TClockHand)Source).Hand;
					CenterPoint = ((TClockHand)Source).CenterPoint;
					Steps = ((TClockHand)Source).Steps;
					Visible = ((TClockHand)Source).Visible;
					HandType = ((TClockHand)Source).HandType;
					set_ReadTime(((TClockHand)Source).get_ReadTime());
				}
			}
			finally
			{
				this.EndUpdate();
			}
		}
		
		public override void EndUpdate()
		{
			// UpdateCount 1 means this call closes the outermost update, so Process runs before
			// the base class decrements the count.
			if (1==this.UpdateCount)
			{
				this.Process();
			}
			base.EndUpdate();
		}
		
		public override void SaveComponentResToStream(Borland.Vcl.TStream Stream, [System.Runtime.InteropServices.DefaultParameterValue(true)] Boolean FromStart)
		{
			if (Stream!=null)
			{
				// FromStart rewinds the stream, so the component is written from its beginning. A
				// null stream is ignored.
				if (FromStart)
				{
					Stream.Position = 0;
				}
				Stream.WriteComponent(this);
			}
		}
		
		public override void SaveComponentResToFile([System.Runtime.InteropServices.In] String FileName)
		{
			// fmCreate creates the file, or empties it when it already exists.
			Borland.Vcl.TFileStream fs=new Borland.Vcl.TFileStream(FileName, Borland.Vcl.Units.Classes.fmCreate);
			try
			{
				SaveComponentResToStream(fs,true);
			}
			finally
			{
				fs.Free();
			}
		}
		
		public override void LoadComponentResFromStream(Borland.Vcl.TStream Stream, [System.Runtime.InteropServices.DefaultParameterValue(true)] Boolean FromStart)
		{
			if (Stream!=null)
			{
				// FromStart rewinds the stream before the component is read back into this
				// instance. A null stream is ignored.
				if (FromStart)
				{
					Stream.Position = 0;
				}
				Stream.ReadComponent(this);
			}
		}
		
		public override void LoadComponentResFromFile([System.Runtime.InteropServices.In] String FileName)
		{
			Borland.Vcl.TFileStream fs=new Borland.Vcl.TFileStream((String)FileName, (UInt16)0);
			try
			{
				LoadComponentResFromStream(fs,true);
			}
			finally
			{
				fs.Free();
			}
		}
		[System.ComponentModel.BrowsableAttribute(false)]
		public NorteNix.Vcl.THandType HandType
		{
			get
			{
				NorteNix.Vcl.THandType result = FHandType; return result;
			}
			
			[param: System.Runtime.InteropServices.In]
			set
			{
				SetHandType(value);
			}
		}
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public NorteNix.Vcl.TGetTime get_ReadTime()
		{
			NorteNix.Vcl.TGetTime result = FReadTime; return result;
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public void set_ReadTime([System.Runtime.InteropServices.In] NorteNix.Vcl.TGetTime Value)
		{
			SetReadTime(Value);
		}
		
		[System.ComponentModel.BrowsableAttribute(false)]
		public event TGetTime ReadTime 
		{
			// The handler slot holds one TGetTime. Adding replaces it, and removing the stored
			// handler makes Process fall back to Now.
			[System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				set_ReadTime(value);
			}
			remove
			{
				if (get_ReadTime() == value) set_ReadTime(null);
			}
		}
		
		[System.ComponentModel.BrowsableAttribute(false)]
		public Single Angle
		{
			get
			{
				Single result = FAngle; return result;
			}
		}
		
		[System.ComponentModel.BrowsableAttribute(false)]
		public System.Drawing.PointF TopPoint
		{
			get
			{
				// The rotated top-left corner of the hand bitmap in clock coordinates, as last
				// computed by Process.
				System.Drawing.PointF result = FTopPoint; return result;
			}
		}
		
		[System.ComponentModel.BrowsableAttribute(true)]
		public Borland.Vcl.TBitmap Hand
		{
			get
			{
				Borland.Vcl.TBitmap result = FHand; return result;
			}
		
			[param: System.Runtime.InteropServices.In]
			set
			{
				SetHand(value);
			}
		}
		
		[System.ComponentModel.BrowsableAttribute(true)]
		public Single CenterPoint
		{
			get
			{
				Single result = FCenterPoint; return result;
			}
		
			[param: System.Runtime.InteropServices.In]
			set
			{
				SetCenterPoint(value);
			}
		}
		[System.ComponentModel.DefaultValueAttribute((short)-1)]
		[System.ComponentModel.BrowsableAttribute(true)]
		public Boolean Visible
		{
			get
			{
				Boolean result = FVisible; return result;
			}
			
			[param: System.Runtime.InteropServices.In]
			set
			{
				SetVisible(value);
			}
		}
		
		static TClockHand()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Vcl.Units.AnalogClock).TypeHandle);
		}
		
		public TClockHand()
		{
		}
		[System.Runtime.InteropServices.ComVisibleAttribute(false)]
		[System.CLSCompliant(false)]
		public class ClockHandFactory: NorteNix.Core.Classes.ComplexClasses.TDSProperty.PropertyClass
		{
			public static ClockHandFactory FPrototype;
			public static ClockHandFactory Prototype { get { return FPrototype; } }
			public ClockHandFactory()
			{
				FInstanceTypeHandle=typeof(NorteNix.Vcl.TClockHand).TypeHandle;
				this.FClassParent = NorteNix.Core.Classes.ComplexClasses.TDSProperty.PropertyClass.DSPropertyPrototype;
			}
			
			static ClockHandFactory()
			{
				// Creates the shared prototype, then forces the TClockHand class constructor to
				// run, which in turn runs the AnalogClock unit's class constructor.
				FPrototype = new NorteNix.Vcl.TClockHand.ClockHandFactory();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(NorteNix.Vcl.TClockHand).TypeHandle);
			}
			
			#region auto generated methods from Delphi constructors - do not modify
			
			public override System.Object CreateInstance(System.ComponentModel.Component AOwnwe)
			{
				System.Object result = new NorteNix.Vcl.TClockHand(AOwnwe);
				return result;
			}
			
			public virtual System.Object CreateInstance()
			{
				System.Object result = new NorteNix.Vcl.TClockHand();
				return result;
			}
			
			#endregion auto generated methods from Delphi constructors
			
		}
	}
}
