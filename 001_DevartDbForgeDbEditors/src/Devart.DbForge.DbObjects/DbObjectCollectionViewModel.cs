using System.ComponentModel;
using Devart;
using Devart.DbForge;

namespace Devart.DbForge.DbObjects
{
    /// <summary>
    /// Represents the <see cref="DbObjectCollectionViewModel"/> instance view-model.
    /// </summary>
    public class DbObjectCollectionViewModel : DbObjectViewModel
    {
        /// <summary>
        /// Created on first access of Items, never in the constructor.
        /// </summary>
        private IBindingList items;

        /// <summary>
        /// Gets the <see cref="DbObjectViewModel"/> bindinglist.
        /// </summary>
        public IBindingList Items
        {
            get
            {
                if (items == null)
                {
                    items = CreateItemsList();
                    // Subscribed once, on creation, so every Clear and Add on the list raises a
                    // change notification for Items.
                    items.ListChanged += ItemsListChanged;
                }
                return items;
            }
        }

        /// <summary>
        /// Gets the target <see cref="IDbObjectCollection"/> collection.
        /// </summary>
        protected virtual IDbObjectCollection TargetCollection
        {
            // The base returns null, which leaves Items empty after every refresh.
            get { return null; }
        }

        /// <summary>
        /// Called when <see cref="DbObjectViewModel.DbObject"/> property get changed.
        /// </summary>
        protected override void OnDbObjectChanged()
        {
            base.OnDbObjectChanged();
            RefreshCollection();
        }

        /// <summary>
        /// Refreshes the view-model collection.
        /// </summary>
        protected void RefreshCollection()
        {
            // Clearing comes before the null checks so old items disappear even when DbObject or
            // TargetCollection is null.
            Items.Clear();
            if (this.DbObject == null || TargetCollection == null)
                return;
            foreach (IDbObject item in TargetCollection)
            {
                DbObjectViewModel eventItem = CreateViewModel(item);
                eventItem.DbObject = item;
                Items.Add(eventItem);
            }
        }

        /// <summary>
        /// Creates the items bindinglist.
        /// </summary>
        /// <returns>The items bindinglist.</returns>
        protected virtual IBindingList CreateItemsList()
        {
            return new BindingList<DbObjectViewModel>();
        }

        /// <summary>
        /// Creates the item <see cref="DbObjectViewModel"/> instance.
        /// </summary>
        /// <param name="item">The instance of the <see cref="IDbObject"/>.</param>
        /// <returns>The new instance of the <see cref="DbObjectViewModel"/>.</returns>
        protected DbObjectViewModel CreateViewModel(IDbObject item)
        {
            Guard.ArgumentNotNull(item, "item");
            var viewModel = CreateViewModelInstance(item);
            // Each item view-model is registered with this view-model as a disposable component.
            AddDisposableComponent(viewModel);
            return viewModel;
        }

        /// <summary>
        /// Creates the <see cref="DbObjectViewModel"/> instance.
        /// </summary>
        /// <returns>The new <see cref="DbObjectViewModel"/> instance.</returns>
        protected virtual DbObjectViewModel CreateViewModelInstance(IDbObject item)
        {
            // The default ignores the item and always builds a plain DbObjectViewModel.
            return new DbObjectViewModel();
        }

        private void ItemsListChanged(object sender, ListChangedEventArgs e)
        {
            OnPropertyChanged("Items");
        }
    }
}
