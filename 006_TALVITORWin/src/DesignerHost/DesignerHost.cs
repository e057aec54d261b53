using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

namespace TALVITOR.Win.DesignerHost
{
    /// <summary>
    /// 设计器宿主：管理设计面板上的组件（名称、站点、设计器），
    /// 并在 ServiceContainer 中提供 IDesignerHost、IContainer、IComponentChangeService 和 ISelectionService
    /// </summary>
    public class DesignerHost : IDesignerHost, IContainer, IComponentChangeService
    {
        private ServiceContainer _serviceContainer;
        private List<IComponent> _components = new List<IComponent>();
        private Dictionary<string, IComponent> _names = new Dictionary<string, IComponent>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<IComponent, IDesigner> _designers = new Dictionary<IComponent, IDesigner>();
        private IComponent _rootComponent;
        private SelectionService _selectionService;
        private Stack<string> _transactions = new Stack<string>();

        public DesignerHost(ServiceContainer parent)
        {
            _serviceContainer = parent;
            _serviceContainer.AddService(typeof(IDesignerHost), this);
            _serviceContainer.AddService(typeof(IContainer), this);
            _serviceContainer.AddService(typeof(IComponentChangeService), this);
            _selectionService = new SelectionService(this);
            _serviceContainer.AddService(typeof(ISelectionService), _selectionService);
        }

        #region IDesignerHost

        public event EventHandler Activated;
        public event EventHandler Deactivated;
        public event EventHandler LoadComplete;
        public event DesignerTransactionCloseEventHandler TransactionClosed;
        public event DesignerTransactionCloseEventHandler TransactionClosing;
        public event EventHandler TransactionOpened;
        public event EventHandler TransactionOpening;

        public IContainer Container
        {
            get { return this; }
        }

        public bool InTransaction
        {
            get { return _transactions.Count > 0; }
        }

        public bool Loading
        {
            get { return false; }
        }

        public IComponent RootComponent
        {
            get { return _rootComponent; }
        }

        public string RootComponentClassName
        {
            get { return _rootComponent == null ? null : _rootComponent.GetType().FullName; }
        }

        public string TransactionDescription
        {
            get { return InTransaction ? _transactions.Peek() : null; }
        }

        public void Activate()
        {
            if (Activated != null)
                Activated(this, EventArgs.Empty);
        }

        public IComponent CreateComponent(Type componentClass)
        {
            return CreateComponent(componentClass, null);
        }

        public IComponent CreateComponent(Type componentClass, string name)
        {
            IComponent component = (IComponent)Activator.CreateInstance(componentClass);
            Add(component, name);
            return component;
        }

        public DesignerTransaction CreateTransaction()
        {
            return CreateTransaction(string.Empty);
        }

        public DesignerTransaction CreateTransaction(string description)
        {
            if (TransactionOpening != null)
                TransactionOpening(this, EventArgs.Empty);
            _transactions.Push(description);
            if (TransactionOpened != null)
                TransactionOpened(this, EventArgs.Empty);
            return new HostTransaction(this, description);
        }

        /// <summary>
        /// 删除组件：从父控件和宿主中移去并释放
        /// </summary>
        public void DestroyComponent(IComponent component)
        {
            if (component.Site == null || component.Site.Container != this)
                return;
            using (DesignerTransaction trans = CreateTransaction("Destroy " + component.Site.Name))
            {
                OnComponentChanging(component, null);
                Control ctl = component as Control;
                if (ctl != null && ctl.Parent != null)
                {
                    ctl.Parent.Controls.Remove(ctl);
                }
                Remove(component);
                component.Dispose();
                trans.Commit();
            }
        }

        public IDesigner GetDesigner(IComponent component)
        {
            IDesigner designer;
            if (component != null && _designers.TryGetValue(component, out designer))
                return designer;
            return null;
        }

        public Type GetType(string typeName)
        {
            ITypeResolutionService resolution = (ITypeResolutionService)GetService(typeof(ITypeResolutionService));
            if (resolution != null)
                return resolution.GetType(typeName);
            return Type.GetType(typeName);
        }

        #endregion

        #region IServiceContainer

        public void AddService(Type serviceType, object serviceInstance)
        {
            _serviceContainer.AddService(serviceType, serviceInstance);
        }

        public void AddService(Type serviceType, object serviceInstance, bool promote)
        {
            _serviceContainer.AddService(serviceType, serviceInstance, promote);
        }

        public void AddService(Type serviceType, ServiceCreatorCallback callback)
        {
            _serviceContainer.AddService(serviceType, callback);
        }

        public void AddService(Type serviceType, ServiceCreatorCallback callback, bool promote)
        {
            _serviceContainer.AddService(serviceType, callback, promote);
        }

        public void RemoveService(Type serviceType)
        {
            _serviceContainer.RemoveService(serviceType);
        }

        public void RemoveService(Type serviceType, bool promote)
        {
            _serviceContainer.RemoveService(serviceType, promote);
        }

        public object GetService(Type serviceType)
        {
            return _serviceContainer.GetService(serviceType);
        }

        #endregion

        #region IContainer

        public ComponentCollection Components
        {
            get { return new ComponentCollection(_components.ToArray()); }
        }

        public void Add(IComponent component)
        {
            Add(component, null);
        }

        /// <summary>
        /// 加入组件。第一个组件为根组件，得到根设计器
        /// </summary>
        public void Add(IComponent component, string name)
        {
            if (component.Site != null && component.Site.Container == this)
                return;
            if (string.IsNullOrEmpty(name))
            {
                INameCreationService nameService = (INameCreationService)GetService(typeof(INameCreationService));
                name = nameService != null ? nameService.CreateName(this, component.GetType()) : component.GetType().Name + _components.Count;
            }
            if (ContainsName(name))
                throw new ArgumentException("名称 " + name + " 已被其他组件使用。");
            if (ComponentAdding != null)
                ComponentAdding(this, new ComponentEventArgs(component));
            component.Site = new DesignSite(this, component, name);
            _components.Add(component);
            _names[name] = component;
            if (_rootComponent == null)
            {
                _rootComponent = component;
                RootDesigner designer = new RootDesigner();
                _designers[component] = designer;
                designer.Initialize(component);
            }
            if (ComponentAdded != null)
                ComponentAdded(this, new ComponentEventArgs(component));
        }

        public void Remove(IComponent component)
        {
            if (component.Site == null || component.Site.Container != this)
                return;
            if (ComponentRemoving != null)
                ComponentRemoving(this, new ComponentEventArgs(component));
            IDesigner designer;
            if (_designers.TryGetValue(component, out designer))
            {
                _designers.Remove(component);
                designer.Dispose();
            }
            _names.Remove(component.Site.Name);
            _components.Remove(component);
            _selectionService.RemoveComponent(component);
            component.Site = null;
            if (component == _rootComponent)
                _rootComponent = null;
            if (ComponentRemoved != null)
                ComponentRemoved(this, new ComponentEventArgs(component));
        }

        public bool ContainsName(string name)
        {
            return name != null && _names.ContainsKey(name);
        }

        public void Dispose()
        {
            foreach (IComponent component in _components.ToArray())
            {
                Remove(component);
            }
        }

        #endregion

        #region IComponentChangeService

        public event ComponentEventHandler ComponentAdded;
        public event ComponentEventHandler ComponentAdding;
        public event ComponentChangedEventHandler ComponentChanged;
        public event ComponentChangingEventHandler ComponentChanging;
        public event ComponentEventHandler ComponentRemoved;
        public event ComponentEventHandler ComponentRemoving;
        public event ComponentRenameEventHandler ComponentRename;

        public void OnComponentChanged(object component, MemberDescriptor member, object oldValue, object newValue)
        {
            if (ComponentChanged != null)
                ComponentChanged(this, new ComponentChangedEventArgs(component, member, oldValue, newValue));
        }

        public void OnComponentChanging(object component, MemberDescriptor member)
        {
            if (ComponentChanging != null)
                ComponentChanging(this, new ComponentChangingEventArgs(component, member));
        }

        #endregion

        internal void Rename(DesignSite site, string newName)
        {
            if (string.Compare(site.Name, newName, StringComparison.OrdinalIgnoreCase) != 0 && ContainsName(newName))
                throw new ArgumentException("名称 " + newName + " 已被其他组件使用。");
            string oldName = site.Name;
            _names.Remove(oldName);
            _names[newName] = site.Component;
            if (ComponentRename != null)
                ComponentRename(this, new ComponentRenameEventArgs(site.Component, oldName, newName));
        }

        internal void CloseTransaction(bool commit)
        {
            if (TransactionClosing != null)
                TransactionClosing(this, new DesignerTransactionCloseEventArgs(commit, _transactions.Count == 1));
            _transactions.Pop();
            if (TransactionClosed != null)
                TransactionClosed(this, new DesignerTransactionCloseEventArgs(commit, _transactions.Count == 0));
        }

        private class HostTransaction : DesignerTransaction
        {
            private DesignerHost _host;

            public HostTransaction(DesignerHost host, string description)
                : base(description)
            {
                _host = host;
            }

            protected override void OnCancel()
            {
                _host.CloseTransaction(false);
            }

            protected override void OnCommit()
            {
                _host.CloseTransaction(true);
            }
        }
    }

    /// <summary>
    /// 宿主中组件的站点，名称改变时同时改控件名
    /// </summary>
    internal class DesignSite : ISite
    {
        private DesignerHost _host;
        private IComponent _component;
        private string _name;

        public DesignSite(DesignerHost host, IComponent component, string name)
        {
            _host = host;
            _component = component;
            _name = name;
        }

        public IComponent Component
        {
            get { return _component; }
        }

        public IContainer Container
        {
            get { return _host; }
        }

        public bool DesignMode
        {
            get { return true; }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (value == null || value == _name)
                    return;
                _host.Rename(this, value);
                _name = value;
                Control ctl = _component as Control;
                if (ctl != null)
                    ctl.Name = value;
            }
        }

        public object GetService(Type serviceType)
        {
            return _host.GetService(serviceType);
        }
    }
}
