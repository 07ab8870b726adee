// Replacement for PureMVC: one facade that registers commands, proxies and mediators and hands each
// notification to the mediators that list it and to a new instance of its command.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Interfaces
{
    public interface INotification
    {
        string Name { get; }
        object Body { get; }
        string Type { get; }
    }
}

namespace PureMVC.Patterns
{
    public class Notification : INotification
    {
        public string Name { get; set; }
        public object Body { get; set; }
        public string Type { get; set; }
    }

    public class Facade
    {
        static Facade instance;
        Dictionary<string, Type> commands = new Dictionary<string, Type>();
        Dictionary<string, Proxy> proxies = new Dictionary<string, Proxy>();
        Dictionary<string, Mediator> mediators = new Dictionary<string, Mediator>();

        public static Facade Instance
        {
            get
            {
                if (instance == null) instance = new Facade();
                return instance;
            }
        }

        public void SendNotification(string name, object body = null, string type = null)
        {
            Notification n = new Notification { Name = name, Body = body, Type = type };
            foreach (Mediator m in new List<Mediator>(mediators.Values))
            {
                if (m.ListNotificationInterests().Contains(name)) m.HandleNotification(n);
            }
            if (commands.ContainsKey(name)) ((SimpleCommand)Activator.CreateInstance(commands[name])).Execute(n);
        }

        public void RegisterCommand(string name, Type commandType) { commands[name] = commandType; }
        /// <summary>
        /// In PureMVC, registering a proxy calls its OnRegister. This stub's Proxy has no such
        /// callback.
        /// </summary>
        public void RegisterProxy(Proxy proxy) { proxies[proxy.ProxyName] = proxy; }
        public Proxy RetrieveProxy(string name) { return proxies.ContainsKey(name) ? proxies[name] : null; }

        /// <summary>
        /// If the name is already registered, this stub replaces the old mediator and calls
        /// OnRegister on the new one. PureMVC instead keeps the first mediator and ignores the
        /// second.
        /// </summary>
        public void RegisterMediator(Mediator mediator)
        {
            mediators[mediator.MediatorName] = mediator;
            mediator.OnRegister();
        }

        public void RemoveMediator(string name)
        {
            Mediator m;
            if (mediators.Remove(name, out m)) m.OnRemove();
        }
    }

    public class SimpleCommand
    {
        protected Facade Facade { get { return Facade.Instance; } }
        public virtual void Execute(INotification notification) { }
    }

    public class Proxy
    {
        public string ProxyName;
        protected Facade Facade { get { return Facade.Instance; } }
        public Proxy(string name) { ProxyName = name; }
    }

    public class Mediator
    {
        public string MediatorName;
        public object ViewComponent;
        protected Facade Facade { get { return Facade.Instance; } }

        public Mediator(string name, object viewComponent = null)
        {
            MediatorName = name;
            ViewComponent = viewComponent;
        }

        public virtual IList<string> ListNotificationInterests() { return new List<string>(); }
        public virtual void HandleNotification(INotification notification) { }
        public virtual void OnRegister() { }
        public virtual void OnRemove() { }
    }
}
