/*
 * Contract for an add-on package. It exposes its AppExtension, logo, unique id, state flags and
 * extension catalogs, raises PropertyChanged, and offers methods that update it and move it
 * between loaded, enabled, disabled and unloaded states.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Windows.ApplicationModel.AppExtensions;
using Windows.UI.Xaml.Media.Imaging;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Extension.Interfaces
{
    public interface IAddOn : INotifyPropertyChanged
    {
        AppExtension AppExtension { get; }

        BitmapImage Logo { get; }

        string UniqueId { get; }

        bool Enabled { get; }

        bool Offline { get; }

        bool Loaded { get; }

        bool IsVisible { get; }

        /// <summary>
        /// Takes a new AppExtension together with its logo.
        /// </summary>
        void Update(AppExtension ext, BitmapImage logo);

        void MarkAsLoaded();

        void Enable();

        void Unload();

        void Disable();

        List<ICoreExtensionCatalog> Extensions { get; set; }
    }
}
