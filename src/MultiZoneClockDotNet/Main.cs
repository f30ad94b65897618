/*
 * Entry point: calls StartApplication on a single-threaded apartment thread.
 */
namespace MultiZoneClockDotNet.Units {
	public sealed class Program {
		[System.STAThread]
		public static void Main() {
			MultiZoneClockDotNet.StartApplication();
		}
	}
}
