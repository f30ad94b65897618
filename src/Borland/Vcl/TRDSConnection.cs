/*
 * Opens a remote data connection through a dataspace object and fetches recordsets from the server
 * object that it creates. Connecting creates the dataspace lazily, applies the timeout and asks it
 * for an object named by ServerName on ComputerName. That object is held as the connection state,
 * so the link counts as connected while the stored object is not clear. GetRecordset opens the
 * link on demand, then takes one of two paths. The default data factory is called through its
 * Query method, whose dispatch ID is cached per connection. Any other server is an application
 * server: the command text is taken as the name of a method on that server, which is invoked with
 * no arguments.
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

	[Borland.Delphi.TUnitName("Borland.Vcl.ADODB")]
	public partial class TRDSConnection : TCustomConnection
	{
		internal System.String FServerName;
		internal System.String FComputerName;
		/// <summary>
		/// True unless ServerName matches the leading part of the default data factory name; it
		/// chooses the GetRecordset path and whether ServerName is stored.
		/// </summary>
		internal System.Boolean FIsAppServer;
		internal IDataspace FDataSpace;
		internal System.Object FAppServer;
		/// <summary>
		/// Cached dispatch ID of the data factory's Query method; -1 means it must be looked up
		/// again on the next query.
		/// </summary>
		internal System.Int32 FQueryDispID;
		internal System.Int32 FInternetTimeout;

		internal void CheckInactive()
		{
			
			// Only closes the connection at design time, so editing server settings in the
			// designer drops a live link; at run time the settings change without closing it.
			if (this.Connected && ((((System.Int32) TComponentHelper.get_ComponentState(this)) & ((System.Int32) TComponentState.Designing)) != 0))
			{
				this.Close();
			}
		}
		
		internal void SetServerName([In] System.String Value)
		{
			
			this.CheckInactive();
			this.FServerName = Value;
			System.String UpperValue = System.String.IsNullOrEmpty(Value) ? "" : Value.ToUpper();
			// The match ignores case because both strings are upper-cased first. For example,
			// "rdsserver.datafactory" is found at position 1, so FIsAppServer becomes false;
			// "MyApp.Server" gives 0, so FIsAppServer becomes true.
			this.FIsAppServer = !(Borland.Delphi.Units.System.Pos(UpperValue, "RDSServer.DataFactory".ToUpper()) == 1);
		}
		
		internal void SetComputerName([In] System.String Value)
		{
			
			this.CheckInactive();
			this.FComputerName = Value;
		}
		
		protected internal override void DoConnect()
		{
			
			// The dataspace is kept across reconnects; only the server object is recreated each
			// time.
			if (this.FDataSpace == null)
			{
				this.FDataSpace = ((IDataspace)Units.ADODB.CreateADOObject(global::System.Guid.Parse("{BD96C556-65A3-11D0-983A-00C04FC29E36}")));
			}
			this.FDataSpace.InternetTimeout = this.InternetTimeout;
			this.FAppServer = this.FDataSpace.CreateObject(this.ServerName, this.ComputerName);
		}
		
		protected internal override void DoDisconnect()
		{
			
			// Clearing the server object is what makes GetConnected report false. Resetting the
			// cached ID forces Query to be looked up again on the new object.
			this.FAppServer = ((System.Object) VariantHelper.Unassigned());
			this.FQueryDispID = -1;
		}
		
		protected internal override System.Boolean GetConnected()
		{
			return !Variants.VarIsClear(this.FAppServer);
		}
		
		protected internal override void RegisterClient(System.Object Client, [System.Runtime.InteropServices.DefaultParameterValue(null)] TConnectChangeEvent Event)
		{
			
			base.RegisterClient(Client, Event);
		}
		
		protected internal override void UnRegisterClient(System.Object Client)
		{
			
			base.UnRegisterClient(Client);
		}
		
		static TRDSConnection()
		{		
			// Runs the ADODB unit's class constructor first, so its setup is done before this type
			// is used.
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.ADODB).TypeHandle);
		}
		
		public TRDSConnection(System.ComponentModel.Component AOwner)
			: base(AOwner)
		{
			
			this.FQueryDispID = -1;
			// Going through SetServerName, not the field, also sets FIsAppServer to false for the
			// default name.
			this.SetServerName("RDSServer.DataFactory");
		}
				
		public override void Dispose()
		{
			
			if (!  Disposed_)
			{
				// Closes the link before the dataspace reference is dropped; the Disposed_ flag
				// makes repeated calls do nothing.
				this.Destroying();
				this.Close();
				base.ClearRefs();
				this.FDataSpace = null;
				base.Dispose();
				this.Disposed_ = true;
			}
		}
		
		public _Recordset GetRecordset([In] System.String CommandText, [System.Runtime.InteropServices.DefaultParameterValue("")] System.String ConnectionString)
		{
			CommandConnectionInfo TempRecord = new CommandConnectionInfo();
			
			TempRecord.ConnectionString = ConnectionString;
			TempRecord.CommandText = CommandText;
			// Opening on demand ensures FAppServer holds a server object before either dispatch
			// path casts it.
			if (  ! this.Connected)
				this.Open();
			// On the application server path, ConnectionString is not used; only CommandText is
			// passed on, as the method name.
			if (this.FIsAppServer)
				return InvokeAppServerMethod(this, ref TempRecord);
			else
				return QueryDataFactory(ref TempRecord, this);
		}
		
		[OleVariant]
		[System.ComponentModel.Browsable(false)]
		public System.Object AppServer
		{
			[return : OleVariant]
			get
			{
				return this.FAppServer;
			}
		}
		
		[System.ComponentModel.Browsable(false)]
		public IDataspace DataSpaceObject
		{
			get
			{
				return this.FDataSpace;
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		public System.String ComputerName
		{
			get
			{
				return this.FComputerName;
			}
			set
			{
				this.SetComputerName(value);
			}
		}
		
		[System.ComponentModel.Browsable(true)]
		[System.ComponentModel.DefaultValue((short) 0)]
		public System.Boolean Connected
		{
			get
			{
				return base.Connected;
			}
			set
			{
				base.Connected = value;
			}
		}
		
		[System.ComponentModel.DefaultValue(0)]
		[System.ComponentModel.Browsable(true)]
		public System.Int32 InternetTimeout
		{
			get
			{
				return this.FInternetTimeout;
			}
			set
			{
				this.FInternetTimeout = value;
			}
		}
		
		public System.String ServerName
		{
			get
			{
				return this.FServerName;
			}
			[param: In]
			set
			{
				this.SetServerName(value);
			}
		}
		
		public System.Boolean stored_ServerName()
		{
			// The server name is stored only when it differs from the default data factory, which
			// the constructor sets anyway.
			return this.FIsAppServer;
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_AfterConnect()
		{
			return base.get_AfterConnect();
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
		public void set_AfterConnect(TNotifyEvent Value)
		{
			base.set_AfterConnect(Value);
		}
		
		/// <summary>
		/// The connection events here and below forward to the base class, so handlers attached
		/// through this type or the base share one list.
		/// </summary>
		public event TNotifyEvent AfterConnect
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterConnect += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterConnect -= value;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_AfterDisconnect()
		{
			return base.get_AfterDisconnect();
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
		public void set_AfterDisconnect(TNotifyEvent Value)
		{
			base.set_AfterDisconnect(Value);
		}
		
		public event TNotifyEvent AfterDisconnect
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				base.AfterDisconnect += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				base.AfterDisconnect -= value;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_BeforeConnect()
		{
			return base.get_BeforeConnect();
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
		public void set_BeforeConnect(TNotifyEvent Value)
		{
			base.set_BeforeConnect(Value);
		}
		
		public event TNotifyEvent BeforeConnect
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeConnect += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeConnect -= value;
			}
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
		public TNotifyEvent get_BeforeDisconnect()
		{
			return base.get_BeforeDisconnect();
		}
		
		[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
		public void set_BeforeDisconnect(TNotifyEvent Value)
		{
			base.set_BeforeDisconnect(Value);
		}
		
		public event TNotifyEvent BeforeDisconnect
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
			add
			{
				base.BeforeDisconnect += value;
			}
			[System.Runtime.CompilerServices.MethodImplAttribute(MethodImplOptions.Synchronized)]
			remove
			{
				base.BeforeDisconnect -= value;
			}
		}
		
		private static _Recordset InvokeAppServerMethod([In] TRDSConnection Self, [In] ref CommandConnectionInfo Info)
		{
			System.Int32 Status;
			System.Int32 DispID;
			tagEXCEPINFO ExcepInfo;
			System.Object Result;
			tagDISPPARAMS Params = new tagDISPPARAMS();
			// On this path the command text is the name of a method to call, not a query. For
			// example, "GetOrders" calls GetOrders on the server.
			System.String MethodName = Info.CommandText;
			IDispatch Dispatch = ((IDispatch) Self.FAppServer);
			// The name is resolved on every call and not cached, because each call may name a
			// different method.
			ComObj.OleCheck(Dispatch.GetIDsOfNames(global::System.Guid.Parse("00000000-0000-0000-0000-000000000000"), ref MethodName, 1, 0, out DispID));
			// Calls the method with no arguments; flag 1 makes this a method call, and a failure
			// status is turned into an exception from the returned exception info.
			Status = Dispatch.Invoke(DispID, global::System.Guid.Parse("00000000-0000-0000-0000-000000000000"), 1024, 1, ref Params, out Result, out ExcepInfo, IntPtr.Zero);
			if (Status != 0)
				ComObj.DispatchInvokeError(Status, ExcepInfo);
			// The method's return value is assumed to be a recordset; the cast fails if the server
			// returns anything else.
			return ((_Recordset) Result);
		}
		
		[ComVisible(false)]
		[System.CLSCompliant(false)]
		public partial class ConnectionFactory : TCustomConnection.ClassFactory
		{
			public static new ConnectionFactory Instance;

			public ConnectionFactory()
			{
				this.FInstanceTypeHandle = typeof(TRDSConnection).TypeHandle;
				this.FClassParent = TCustomConnection.ClassFactory.Instance;
			}
			
			static ConnectionFactory()
			{
				Instance = new ConnectionFactory();
				// The shared instance exists before TRDSConnection's class constructor is forced,
				// so the type and its ADODB setup are ready when the factory is first used.
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TRDSConnection).TypeHandle);
			}
			
			public override object CreateInstance(System.ComponentModel.Component AOwner)
			{
				System.Object o;
				o = new TRDSConnection(AOwner);
				return o;
			}
		}
		
		private static _Recordset QueryDataFactory([In] ref CommandConnectionInfo Info, [In] TRDSConnection Self)
		{
			System.Int32 Status;
			tagEXCEPINFO ExcepInfo;
			System.Object Result;
			IDispatch Dispatch = ((IDispatch) Self.AppServer);
			// The Query lookup happens once per connection; DoDisconnect resets the ID to -1, so a
			// reconnect looks it up again.
			if (Self.FQueryDispID == -1)
			{
				System.String MethodName = "Query";
				ComObj.OleCheck(Dispatch.GetIDsOfNames(global::System.Guid.Parse("00000000-0000-0000-0000-000000000000"), ref MethodName, 1, 0, out Self.FQueryDispID));
			}
			tagDISPPARAMS Params = new tagDISPPARAMS();
			Params.cArgs = 3;
			// Query receives three arguments: 0, the command text and the connection string. cArgs
			// must match this array's length because the finally block frees that many native
			// variants.
			System.Object[] Args = new System.Object[]{(System.Object) 0, Info.CommandText, Info.ConnectionString};
			Params.rgvarg = WinUtils.GetNativeVariantsForObjects(Args);
			try
			{
				Status = Dispatch.Invoke(Self.FQueryDispID, global::System.Guid.Parse("00000000-0000-0000-0000-000000000000"), 1024, 1, ref Params, out Result, out ExcepInfo, IntPtr.Zero);
				if (Status != 0)
					ComObj.DispatchInvokeError(Status, ExcepInfo);
				return ((_Recordset) Result);
			}
			finally
			{
				// The native variants are released even when Invoke fails or DispatchInvokeError
				// throws, so no native memory is left behind.
				WinUtils.FreeNativeVariants(Params.rgvarg, Params.cArgs);
			}
		}
	}
}
