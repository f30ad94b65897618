/*
 * Byte status for event handling; esOK is the zero default value.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.ADODB")]
	public enum TEventStatus : byte {
		esOK,
		esErrorsOccured,
		esCantDeny,
		esCancel,
		esUnwantedEvent
	}
}
