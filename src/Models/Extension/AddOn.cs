/*
 * Holds one add-on package's state for binding: its package, its logo, its flags and the catalogs
 * it brings. Every private setter goes through ViewModelBase.Set, which raises PropertyChanged
 * only when the value really changes, so outside code changes state only through the public
 * methods. Update fills the package and the logo and makes the add-on visible. MarkAsLoaded and
 * Unload flip Loaded and Offline together, while Enable and Disable change only Enabled.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using Windows.ApplicationModel.AppExtensions;
using Windows.UI.Xaml.Media.Imaging;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Extension.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Extension
{
    /// <summary>
    /// An installed add-on package with the catalogs that it brings; its flags notify their
    /// changes.
    /// </summary>
    public class AddOn : ViewModelBase, IAddOn
    {
        #region Private Data Members

        private AppExtension appExtension;

        private BitmapImage logo;

        private bool enabled;

        private bool offline;

        private bool loaded;

        private bool isVisible;

        #endregion

        #region Public Properties

        public AppExtension AppExtension
        {
            get => appExtension;
            private set => Set(() => AppExtension, ref appExtension, value);
        }

        public BitmapImage Logo
        {
            get => logo;
            private set => Set(() => Logo, ref logo, value);
        }

        /// <summary>
        /// The package family name.
        /// </summary>
        public string UniqueId => AppExtension?.PackageFamilyName;

        public bool Enabled
        {
            get => enabled;
            private set => Set(() => Enabled, ref enabled, value);
        }

        /// <summary>
        /// True while the package is unloaded.
        /// </summary>
        public bool Offline
        {
            get => offline;
            private set => Set(() => Offline, ref offline, value);
        }

        public bool Loaded
        {
            get => loaded;
            private set => Set(() => Loaded, ref loaded, value);
        }

        /// <summary>
        /// True once the add-on has a package to show.
        /// </summary>
        public bool IsVisible
        {
            get => isVisible;
            private set => Set(() => IsVisible, ref isVisible, value);
        }

        /// <summary>
        /// Has a plain, non-notifying setter; AddOnRepository.Insert replaces the whole list after
        /// Update and before Enable and MarkAsLoaded.
        /// </summary>
        public List<ICoreExtensionCatalog> Extensions { get; set; } = new List<ICoreExtensionCatalog>();

        #endregion

        #region Public Methods

        /// <summary>
        /// UniqueId stays null until this runs, because it is read from the package.
        /// </summary>
        public void Update(AppExtension ext, BitmapImage logo)
        {
            AppExtension = ext;
            Logo = logo;
            // UniqueId has no setter of its own to raise a change, so it is raised here by hand
            // once the package that it reads from has been replaced.
            RaisePropertyChanged(() => UniqueId);
            IsVisible = true;
        }

        /// <summary>
        /// After MarkAsLoaded or Unload, Loaded and Offline are always opposites. A new AddOn,
        /// however, starts with both of them false.
        /// </summary>
        public void MarkAsLoaded()
        {
            Loaded = true;
            Offline = false;
        }

        public void Enable() => Enabled = true;

        public void Unload()
        {
            Loaded = false;
            Offline = true;
        }

        public void Disable() => Enabled = false;

        #endregion
    }
}
