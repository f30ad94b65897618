using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Borland.Vcl;
using Borland.Vcl.Units;
using Xunit;

namespace MultiZoneClockDotNet.Tests
{
	public class AboutTests
	{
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

	public class TLayoutTestForm : TForm
	{
		public TGroupBox Group;
		public TLabel Inner;
		public TTrayIcon Tray;
		public TPopupMenu Menu;
		public TMenuItem Item;
		public TComboBoxEx Combo;
		public TRadioGroup Kind;
		public int Clicks;

		public TLayoutTestForm() : base(null, 0, CreateNewOption.fsNormal) { }
		public void ItemClick(object Sender) { Clicks++; }
	}

	public class LayoutReaderTests
	{
		const string Layout = @"object TestRoot: TLayoutTestForm
  object Group: TGroupBox
    object Inner: TLabel
      Font.Style = [fsBold]
    end
  end
  object Tray: TTrayIcon
    PopupMenu = Menu
  end
  object Menu: TPopupMenu
    object Item: TMenuItem
      Caption = 'Go'
      OnClick = ItemClick
    end
  end
  object Combo: TComboBoxEx
    ItemsEx = <
      item
        Caption = 'B'
      end
      item
        Caption = 'A'
      end>
  end
  object Kind: TRadioGroup
    Items.Strings = (
      'Analog'
      'Digital')
  end
end";

		[Fact]
		public void LayoutFillsFieldsNestsComponentsBindsEventsAndResolvesReferences()
		{
			TLayoutTestForm Root = new TLayoutTestForm();
			new TReader((TStream)new MemoryStream(Encoding.UTF8.GetBytes(Layout)), 4096).ReadRootComponent(Root);

			Assert.Same(Root.Group, Root.Inner.Parent);
			Assert.Same(Root, TComponentHelper.get_Owner(Root.Inner));
			Assert.Equal(TFontStyles.fsBold, Root.Inner.Font.Style);
			Assert.Same(Root.Menu, Root.Tray.PopupMenu);
			Root.Item.Click();
			Assert.Equal(1, Root.Clicks);
			Assert.Equal(new[] { "B", "A" }, new[] { Root.Combo.Items[0], Root.Combo.Items[1] });
			Assert.Equal(new[] { "Analog", "Digital" }, new[] { Root.Kind.Items[0], Root.Kind.Items[1] });
		}
	}
}
