/*
 * Persisted state: a version string, the next review prompt time, whether the update popup was
 * seen, app settings, and separate lists of enabled and disabled extension instances.
 */
using System;
using System.Collections.Generic;
using WindowsWidgets.Standard.Core.Models.Repository.Components;
using WindowsWidgets.Standard.Core.Models.Repository.Core;

namespace WindowsWidgets.Standard.Core.Models.Repository.Interfaces
{
    /// <summary>
    /// Holds all information we need to save to persistent storage.
    /// </summary>
    public interface ISaveRepository
    {
        string Version { get; set; }
        DateTime NextReviewPrompt { get; set; }
        bool SeenUpdatePopup { get; set; }
        SavedAppSettings SavedAppSettings { get; set; }
        List<ExtensionInstance> EnabledExtensions { get; set; }
        List<ExtensionInstance> DisabledExtensions { get; set; }
    }
}
