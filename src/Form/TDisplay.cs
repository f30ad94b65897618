/*
 * Window that displays the clocks. FormCreate applies the alpha value, the background colour and
 * the colour-key transparency from ConfigModule. FormShow and FormHide walk ConfigModule's
 * ClockList, whose items must be TClockFrame, to reset each clock or to start its hide animation,
 * and both hide the application's window.
 */
using System;
using System.ComponentModel;
using System.Drawing.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Vcl.Units;
using NorteNix.Vcl;

namespace Form
{
	/// <summary>
	/// Unit <c>Form.Display</c>
	/// </summary>
	[TUnitName("Form.Display")]
	public class TDisplay : TForm
	{
		public TScrollBox ClockListDisplay;
		
		public void FormCreate(object Sender)
		{
			byte Acar;
			Acar = (byte)ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ConfigAlphaValue.Value;
			AlphaBlendValue = Acar;
			ClockListDisplay.Color = (TColor)ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ConfigBackGroundColor.Value;
			// The background colour doubles as the transparency key, so the background shows
			// through wherever TransparentColor is on.
			TransparentColorValue = (TColor)ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ConfigBackGroundColor.Value;
			TransparentColor = ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ConfigdbBackGroundTransparent.Value;
		}
		
		public void FormShow(object Sender)
		{
			// 0 is SW_HIDE, so the window behind Forms.Application.Handle is hidden.
			Windows.ShowWindow(Forms.Application.Handle, 0);
			for (int I = ((TList)ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ClockList).Count - 1; I >= 0; I--)
			{
				((Frame.TClockFrame)((TList)ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ClockList)[I]).Clock.ResetInternalClock();
			}
		}
		
		public void FormHide(object Sender)
		{
			Windows.ShowWindow(Forms.Application.Handle, 0);
			int Last = ((TList)ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ClockList).Count - 1;
			for (int I = 0; I <= Last; I++)
			{
				((Frame.TClockFrame)((TList)ConfigModule_Pas.Units.ConfigModule_Pas.ConfigModule.ClockList)[I]).HideAni();
			}
		}
		
		public class DisplayFactory : ClassMetaType
		{
			public static readonly DisplayFactory Instance = new DisplayFactory();
			
			public DisplayFactory()
			{
				// ClassMetaType.Of picks out this nested factory because its type handle equals
				// TDisplay's.
				FInstanceTypeHandle = typeof(TDisplay).TypeHandle;
			}
		}
		
		static TDisplay()
		{
			// Runs the Display unit's class constructor before TDisplay is first used.
			RuntimeHelpers.RunClassConstructor(typeof(Units.Display).TypeHandle);
		}
		
		public TDisplay(System.ComponentModel.Component AOwner) : base(AOwner)
		{
		}
		
		[TIdentifier("CreateNew")]
		public TDisplay(System.ComponentModel.Component AOwner, [DefaultParameterValue(0)] [Optional] int Dummy, [In] [DefaultParameterValue(default(TCustomForm.CreateNewOption))] [Optional] TCustomForm.CreateNewOption Option) : base(AOwner, Dummy, Option)
		{
		}
		
	}
	
}
