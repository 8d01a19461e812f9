// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the phone's soft keyboard (a device).
// The forms only switch it on and off; here there is no keyboard to show.
namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel
	{
		public bool Enabled { get; set; }
	}
}
