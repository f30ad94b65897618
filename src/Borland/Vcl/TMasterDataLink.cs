/*
 * Links a detail dataset to the fields of a master data source. The link keeps a list of the
 * master fields named in FieldNames and rebuilds it whenever the link becomes active or inactive,
 * or the layout changes. It raises OnMasterChange when the linked fields change in a way that
 * should refresh the detail, and OnMasterDisable when no fields are linked. Both notifications are
 * sent only while the detail dataset is open. The nested factory registers the type and builds
 * instances for a given detail dataset.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using Borland.Delphi.Exceptions;
using Borland.Delphi;
using Borland.Delphi.System;
using Borland.Delphi.Windows;
using Borland.Vcl.MessageTable;
using Borland.Vcl.SysInit;

namespace Borland.Vcl
{
  using Borland.Vcl.Units;

	[Borland.Delphi.TUnitName("Borland.Vcl.Db")]
	public partial class TMasterDataLink : TDetailDataLink
	{
		internal TDataSet FDataSet;
		/// <summary>
		/// Lookup fields of the master dataset resolved from FFieldNames; it is empty whenever the
		/// link is inactive or the last rebuild failed.
		/// </summary>
		internal TObjectList FFields;
		internal System.String FFieldNames;
		internal TNotifyEvent FOnMasterChange;
		internal TNotifyEvent FOnMasterDisable;

		internal void SetFieldNames([In] System.String Value)
		{
			
			// Null and empty compare as equal here, so changing FieldNames from null to "" does
			// not rebuild the field list or fire events.
			if (System.String.CompareOrdinal(this.FFieldNames ?? "", Value ?? "") != 0)
			{
				this.FFieldNames = Value;
				this.ActiveChanged();
			}
		}
		
		/// <summary>
		/// Rebuilds the linked field list from scratch, then tells listeners which state resulted.
		/// For example, if the link is inactive, the list stays empty, so OnMasterDisable fires
		/// even though FieldNames is set.
		/// </summary>
		protected internal override void ActiveChanged()
		{
			((TList) this.FFields).Clear();
			if (this.Active)
			{
				try
				{
					this.DataSet.GetFieldList(this.FFields, this.FFieldNames);
				}catch(System.Exception Error){
				// Unwraps non-CLS exceptions so that the runtime's ExceptionObject holds the real
				// error before it is rethrown.
				System.Object E;
				if (Error is RuntimeWrappedException)
					E = (((RuntimeWrappedException) Error)).WrappedException;
				else
					E = Error;
				{
					// Clearing before rethrow keeps a half-filled list from surviving the failed
					// lookup.
					Borland.Delphi.Units.System.ExceptionObject = E;
					((TList) this.FFields).Clear();
					throw;
				}}
			}
			// Notifications are skipped while the detail dataset is closed or being destroyed, so
			// handlers never run against a dataset that is shutting down.
			if (this.FDataSet.Active && ((((System.Int32) TComponentHelper.get_ComponentState(this.FDataSet)) & ((System.Int32) TComponentState.Destroying)) == 0))
				if (this.Active && (((TList) this.FFields).Count > 0))
				{
					if (this.FOnMasterChange != null)
						this.FOnMasterChange(this);
				}
				else
					if (this.FOnMasterDisable != null)
						this.FOnMasterDisable(this);
		}
		
		protected internal override void CheckBrowseMode()
		{
			
			if (this.FDataSet.Active)
				this.FDataSet.CheckBrowseMode();
		}
		
		protected internal override TDataSet GetDetailDataSet()
		{
			return this.FDataSet;
		}
		
		protected internal override void LayoutChanged()
		{
			
			this.ActiveChanged();
		}
		
		protected internal override void RecordChanged(TField Field)
		{
			
			// In dsSetKey state, record changes reflect key entry rather than a real master move,
			// so they are ignored. A null Field means the whole record changed and always fires;
			// otherwise it fires only if that field is one of the linked ones.
			if (!(this.DataSource.State == TDataSetState.dsSetKey) && (this.FDataSet.Active && (((TList) this.FFields).Count > 0)))
				if (Field == null || ((TList) this.FFields).IndexOf(Field) >= 0)
					if (this.FOnMasterChange != null)
						this.FOnMasterChange(this);
		}
		
		/// <summary>
		/// Runs the Db unit's class constructor first, so its initialization is done before this
		/// type is used.
		/// </summary>
		static TMasterDataLink()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Db).TypeHandle);
		}
		
		public TMasterDataLink(TDataSet DataSet)
		{
			
			this.FDataSet = DataSet;
			// The list is created with ownership off because the fields belong to the master
			// dataset and must not be freed with the list.
			this.FFields = (new TObjectList(false));
		}
		
		public override void Dispose()
		{
			
			if (!  Disposed_)
			{
				// FreeAndNil takes a ref object, so the list goes through a local and the nulled
				// result is copied back to FFields.
				System.Object FieldList = this.FFields;
				Borland.Vcl.Units.SysUtils.FreeAndNil(ref FieldList);
				this.FFields = FieldList as TObjectList;
				base.Dispose();
				this.Disposed_ = true;
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public System.String FieldNames
		{
			get
			{
				return this.FFieldNames;
			}
			[param: In]
			set
			{
				this.SetFieldNames(value);
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public TObjectList Fields
		{
			get
			{
				return this.FFields;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnMasterChange()
		{
			
			return this.FOnMasterChange;
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
		public void set_OnMasterChange(TNotifyEvent Value)
		{
			
			this.FOnMasterChange = Value;
		}
		
		[System.ComponentModel.Browsable(false)]
		public event TNotifyEvent OnMasterChange
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				// The event is single-cast: adding a handler replaces any previous one instead of
				// chaining it.
				this.set_OnMasterChange(value);
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				// Removal clears the handler only when it is the one currently stored; any other
				// delegate is ignored.
				if (this.FOnMasterChange == value)
					this.set_OnMasterChange(null);
			}
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_OnMasterDisable()
		{
			
			return this.FOnMasterDisable;
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
		public void set_OnMasterDisable(TNotifyEvent Value)
		{
			
			this.FOnMasterDisable = Value;
		}
		
		[System.ComponentModel.Browsable(false)]
		public event TNotifyEvent OnMasterDisable
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				this.set_OnMasterDisable(value);
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				if (this.FOnMasterDisable == value)
					this.set_OnMasterDisable(null);
			}
		}
		
		[ComVisible(false)]
		[System.CLSCompliant(false)]
		public partial class MasterDataLinkFactory : TDetailDataLink.DataLinkFactory
		{
			public static new MasterDataLinkFactory Instance;

			public MasterDataLinkFactory()
			{
				this.FInstanceTypeHandle = typeof(TMasterDataLink).TypeHandle;
				this.FClassParent = TDetailDataLink.DataLinkFactory.Instance;
			}
			
			static MasterDataLinkFactory()
			{
				// The shared factory instance is created before TMasterDataLink's class
				// constructor is forced to run, so the type is ready when the factory is first
				// used.
				Instance = new MasterDataLinkFactory();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TMasterDataLink).TypeHandle);
			}
			
			public virtual object CreateInstance(TDataSet DataSet)
			{
				System.Object o;
				o = new TMasterDataLink(DataSet);
				return o;
			}
		}
	}
}
