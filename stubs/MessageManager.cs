// Stand-in for the message manager, a neighbouring component of the configuration tool that loads
// this library; it is not part of this repository. Only the delegate that elements and parameters
// carry is declared here. Nothing in this library invokes it.
namespace torneTec.FlexRayMM.MessageManager.Interfaces
{
    /// <summary>
    /// The callback through which a component hands a message to the message manager.
    /// </summary>
    public delegate void SendMessage(string message);
}
