/*
 * Opens the About form through its factory, checks its captions, and closes it by feeding a native
 * mouse press and release to its Close control.
 */
using System.Reflection;
using System.Windows.Forms;
using Borland.Vcl;
using Borland.Vcl.Units;
using Xunit;

namespace MultiZoneClockDotNet.Tests
{
	public class AboutTests
	{
		/// <summary>
		/// Invokes the WinForms control's protected mouse handler by reflection, as a left click at
		/// (5, 5) would, so the handlers hooked on that control run.
		/// </summary>
		static void NativeMouse(Control C, string Handler)
		{
			typeof(Control).GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(C, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
		}

		[Fact]
		public void AboutBoxShowsItsCaptionsAndCloseHidesIt()
		{
			object Ref = null;
			Forms.Application.CreateForm(About.TAboutForm.AboutFormFactory.Instance, ref Ref);
			About.TAboutForm Form = (About.TAboutForm)Ref;
			Assert.Same(Form, Form.Reg.Parent);
			Assert.Equal("Multi Zone Clock", Form.Label1.Caption);

			Form.Show();
			Forms.Application.ProcessMessages();
			Assert.True(Form.Visible);
			Assert.Equal("This Free for any one :). Gift from Almetia Dordenex :))", Form.Reg.Caption);

			NativeMouse(Form.Close.NativeControl, "OnMouseDown");
			NativeMouse(Form.Close.NativeControl, "OnMouseUp");
			Assert.False(Form.Visible);
			Assert.False(Form.NativeControl.Visible);
			Borland.Delphi.TObjectHelper.Free(Form);
		}
	}
}
