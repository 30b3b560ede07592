/*
 * Observable holder for the selected skin's id and its settings. Each setter goes through
 * MvvmLight's Set, which stores the value and raises PropertyChanged only when the new value
 * differs from the old one.
 */
using GalaSoft.MvvmLight;
using System;
using WindowsWidgets.Standard.Common.Models.Extension.Core;

namespace WindowsWidgets.Standard.Core.Models.Core.Components
{
    public class CurrentSkin : ViewModelBase
    {
        private Guid selectedSkinId;
        public Guid SelectedSkinId
        {
            get { return selectedSkinId; }
            set { Set(() => SelectedSkinId, ref selectedSkinId, value); }
        }

        private SkinSettings skinSettings;
        public SkinSettings SkinSettings
        {
            get { return skinSettings; }
            set { Set(() => SkinSettings, ref skinSettings, value); }
        }
    }
}
