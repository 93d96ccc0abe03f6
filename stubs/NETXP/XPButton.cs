// Stand-in for NETXP.Controls.XPButton from the NETXP control library, which no package
// registry serves: a plain Windows Forms button.
namespace NETXP.Controls
{
	/// <summary>
	/// A button drawn the way the system draws any other button.
	/// </summary>
	public class XPButton : System.Windows.Forms.Button
	{
	}
}
