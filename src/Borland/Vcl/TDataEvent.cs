/*
 * Byte enumeration of data notifications, fifteen members numbered from zero (deFieldChange) to
 * fourteen (deDisabledStateChange); code comparing ordinals depends on this order.
 */
namespace Borland.Vcl {
	using Borland.Delphi;
	
	[TUnitName("Borland.Vcl.Db")]
	public enum TDataEvent : byte {
		deFieldChange,
		deRecordChange,
		deDataSetChange,
		deDataSetScroll,
		deLayoutChange,
		deUpdateRecord,
		deUpdateState,
		deCheckBrowseMode,
		dePropertyChange,
		deFieldListChange,
		deFocusControl,
		deParentScroll,
		deConnectChange,
		deReconcileError,
		deDisabledStateChange
	}
}
