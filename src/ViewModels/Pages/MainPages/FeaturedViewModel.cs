using System;
using System.Linq;
using System.Collections.ObjectModel;
using Unity;
using GalaSoft.MvvmLight.Command;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Repository.Azure.Models;
using WindowsWidgets.Standard.Core.ViewModels.Pages.Core;

namespace WindowsWidgets.Standard.Core.ViewModels.Pages.MainPages
{
    /// <summary>
    /// Class that represent FeaturedViewModel.
    /// </summary>
    public class FeaturedViewModel : AcrylicNavigationViewModelBase, IDisposable
    {
        #region Private members

        private bool noItems;
        private WidgetStoreFeatured heroArtSmallA;
        private WidgetStoreFeatured heroArtSmallB;
        private WidgetStoreFeatured heroArtLarge;
        private ObservableCollection<WidgetStoreFeatured> storeFeaturedItems;

        #endregion

        /// <summary>
        /// Constructor of the FeaturedViewModel.
        /// </summary>
        /// <param name="unityContainer">Unity container passed via WidgetApp</param>
        public FeaturedViewModel(IUnityContainer unityContainer)
        {
            // Must be set before loading, since DataRepository resolves through this container on
            // every access.
            UnityContainer = unityContainer;

            // Runs once here; Dispose removes this method from the timer event, so the same method
            // is also used as the timer's reload handler.
            LoadStoreFeatured();
            MainTimerService.OnTimerIntervalTrigger += LoadStoreFeatured;
        }

        /// <summary>
        /// Dependency container
        /// </summary>
        private IUnityContainer UnityContainer { get; set; }

        /// <summary>
        /// Dependency property to return data repository instance.
        /// </summary>
        private IDataRepository DataRepository => UnityContainer.Resolve<IDataRepository>();

        /// <summary>
        /// Dependency property to returns the main timer service that is rnning in the background of this app
        /// </summary>
        private ITimerService MainTimerService => UnityContainer.Resolve<ITimerService>();

        /// <summary>
        /// Dependency property to return the error log service.
        /// </summary>
        private IErrorLogService ErrorLogService => UnityContainer.Resolve<IErrorLogService>();

        #region Public properties

        /// <summary>
        /// Boolean property that returns whether the storage contains anything or not
        /// </summary>
        public bool NoItems
        {
            get => noItems;
            set => Set(() => NoItems, ref noItems, value);
        }

        /// <summary>
        /// Property to a get small size widget for featured section's main hero spot
        /// </summary>
        public WidgetStoreFeatured HeroArtSmallA
        {
            get => heroArtSmallA;
            set => Set(() => HeroArtSmallA, ref heroArtSmallA, value);
        }

        /// <summary>
        /// Property to a get small size widget for featured section's main hero spot
        /// </summary>
        public WidgetStoreFeatured HeroArtSmallB
        {
            get => heroArtSmallB;
            set => Set(() => HeroArtSmallB, ref heroArtSmallB, value);
        }

        /// <summary>
        /// Property to a get large size widget for featured section's hero spot
        /// </summary>
        public WidgetStoreFeatured HeroArtLarge
        {
            get => heroArtLarge;
            set => Set(() => HeroArtLarge, ref heroArtLarge, value);
        }

        /// <summary>
        /// Observable storing all metadata of the featured items from widget store
        /// </summary>
        public ObservableCollection<WidgetStoreFeatured> StoreFeaturedItems
        {
            get => storeFeaturedItems;
            set => Set(() => StoreFeaturedItems, ref storeFeaturedItems, value);
        }

        #endregion

        /// <summary>
        /// Loads all featured contents from the store via the data repository
        /// and sort it from there.
        /// </summary>
        public async void LoadStoreFeatured()
        {
            try
            {
                // async void means the constructor does not wait; the properties stay null until
                // this finishes, and a failure is written to the error log, leaving earlier values
                // in place.
                var getStoreFeaturedItems = await DataRepository.GetData<WidgetStoreFeatured>();

                // The date window is half-open: an entry counts from StartDate inclusive up to
                // EndDate exclusive, both compared to UtcNow, so stored dates are taken as UTC.
                // Each comparison reads the clock again, so entries near a boundary can differ
                // across the lists.
                StoreFeaturedItems = new ObservableCollection<WidgetStoreFeatured>(getStoreFeaturedItems.Where(p => p.FeatureType == FeatureType.Fallback && (p.StartDate <= DateTime.UtcNow && p.EndDate > DateTime.UtcNow)));

                HeroArtLarge = getStoreFeaturedItems.Where(p => p.FeatureType == FeatureType.HeroLarge && (p.StartDate <= DateTime.UtcNow && p.EndDate > DateTime.UtcNow)).FirstOrDefault();
                HeroArtSmallA = getStoreFeaturedItems.Where(p => p.FeatureType == FeatureType.HeroSmall && (p.StartDate <= DateTime.UtcNow && p.EndDate > DateTime.UtcNow)).FirstOrDefault();
                // Skip(1) picks the second active small hero in repository order, so HeroArtSmallB
                // stays null when fewer than two are active and never repeats HeroArtSmallA.
                HeroArtSmallB = getStoreFeaturedItems.Where(p => p.FeatureType == FeatureType.HeroSmall && (p.StartDate <= DateTime.UtcNow && p.EndDate > DateTime.UtcNow)).Skip(1).FirstOrDefault();

                // Small heroes are not considered: with only small heroes active, NoItems is still
                // true.
                NoItems = StoreFeaturedItems.Count == 0 && HeroArtLarge == null;
            }
            catch (Exception ex)
            {
                ErrorLogService.LogException(nameof(FeaturedViewModel), nameof(LoadStoreFeatured), ex, false);
            }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            //Ensure to unsubscribe from timer service while app is being closed
            MainTimerService.OnTimerIntervalTrigger -= LoadStoreFeatured;
        }
    }
}
