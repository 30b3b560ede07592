/*
 * One validation rule: a predicate over an extension instance and its two catalogs, together with
 * a builder that makes the error text from the widget catalog.
 */
using System;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Components;

namespace WindowsWidgets.Standard.Core.Models.Repository.Core
{
    public class ValidationInput
    {
        public Func<ExtensionInstance, ISkinExtensionCatalog, IWidgetExtensionCatalog, Boolean> IsValidCondition { get; set; }

        public Func<IWidgetExtensionCatalog, String> ErrorMsg { get; set; }
    }
}
