/*
 * Master-detail view model. Catalogs asks the add-on repository for the installed catalogs of
 * TCatalog on each get and is re-announced whenever the add-on collection changes. Choosing a
 * catalog has Unity build a TDetail for it, passing the catalog as the constructor parameter named
 * catalog.
 */
using System.Collections.Generic;
using Unity;
using Unity.Resolution;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Interfaces;
using WindowsWidgets.Standard.Core.ViewModels.Pages.Core;

namespace WindowsWidgets.Standard.Core.ViewModels.Controls.Entities.MasterDetail
{
    /// <summary>
    /// Lists the installed catalogs of TCatalog, with the TDetail view model of the selected one.
    /// </summary>
    public class EntityToolboxViewModel<TDetail, TCatalog> : AcrylicNavigationViewModelBase
        where TDetail : class
        where TCatalog : class, ICoreExtensionCatalog
    {
        #region Private Data Members

        private TCatalog selectedCatalog;

        private TDetail selectedDetail;

        #endregion

        public EntityToolboxViewModel(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
            // The catalogs follow the add-ons as they are installed and uninstalled.
            AddOnRepository.AddOns.CollectionChanged += (sender, e) => RaisePropertyChanged(() => Catalogs);
        }

        private IUnityContainer UnityContainer { get; set; }

        private IAddOnRepository AddOnRepository => UnityContainer.Resolve<IAddOnRepository>();

        #region Public Properties

        public IEnumerable<TCatalog> Catalogs => AddOnRepository.GetExtensionCatalogs<TCatalog>();

        public TCatalog SelectedCatalog
        {
            get => selectedCatalog;
            set
            {
                Set(() => SelectedCatalog, ref selectedCatalog, value);
                // The override matches by parameter name, so the detail view models' constructors
                // must keep naming it catalog. The result of Set is ignored, so choosing the same
                // catalog again still builds a new detail. A null selection clears the detail,
                // which TDetail's class constraint allows.
                SelectedDetail = value == null ? null : UnityContainer.Resolve<TDetail>(new ParameterOverride("catalog", value));
            }
        }

        public TDetail SelectedDetail
        {
            get => selectedDetail;
            private set => Set(() => SelectedDetail, ref selectedDetail, value);
        }

        #endregion
    }
}
