using System.ComponentModel;
using Borland.Delphi;
using Borland.Vcl;

namespace NorteNix.LANVATO.NoneVis
{
    /// <summary>
    /// Shows the error report and asks for the sender's e-mail address and a comment. ShowModal
    /// returns mrYes when the report is to be sent.
    /// </summary>
    [TUnitName("NorteNix.LANVATO.NoneVis.ErrorReportSystem")]
    public class TSendErrorForm : TForm
    {
        public TImage Image1;

        public TMemo ErrorReportMem;

        public TEdit EditEmail;

        public TMemo Comments;

        public TSendErrorForm(Component AOwner) : base(AOwner)
        {
        }
    }
}
