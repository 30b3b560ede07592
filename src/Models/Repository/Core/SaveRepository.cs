/*
 * The app's top-level saved state: version, the next review-prompt time, whether the update popup
 * was seen, the enabled and disabled extension lists, and the settings.
 */
using System;
using System.Collections.Generic;
using WindowsWidgets.Standard.Core.Models.Repository.Components;
using WindowsWidgets.Standard.Core.Models.Repository.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Repository.Core
{
    public class SaveRepository:ISaveRepository
    {
        public String Version { get; set; }

        public DateTime NextReviewPrompt { get; set; } = DateTime.UtcNow.AddDays(5);

        public Boolean SeenUpdatePopup { get; set; } = true;

        /// <summary>
        /// Neither list is initialised here, so both stay null until assigned.
        /// </summary>
        public List<ExtensionInstance> EnabledExtensions { get; set; }
        public List<ExtensionInstance> DisabledExtensions { get; set; }

        public SavedAppSettings SavedAppSettings { get; set; } = new SavedAppSettings();
    }
}
