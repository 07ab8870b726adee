namespace ZALMERIOEngine.Managers
{
    /// <summary>
    /// The client's connection: requests go to the server, and each message that comes back is
    /// dispatched on this manager under its class name.
    /// </summary>
    public class SocketManager
    {
        public static SocketManager instance = new SocketManager();

        public void Connect(string ip)
        {
            GameServer.Connect(ip);
        }

        public void Send(object msg)
        {
            GameServer.Receive(msg);
        }

        public void Receive(object msg)
        {
            EventManager.instance.DispatchEvent(this, msg.GetType().Name, msg);
        }
    }
}
