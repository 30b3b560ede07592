/*
 * Loads saved widget instances through the extension instance query and launches them through the
 * extension repository, after validating each one against the installed add-ons. Validation pairs
 * an instance with the skin and widget catalogs whose Id text equals its stored ids. It then runs
 * every rule in ValidationInputs and collects one message per failed rule. The startup load keeps
 * the enabled and disabled lists in the save repository, launches only the valid enabled ones and
 * reports the failures in one dialog; a single user launch reports in a different dialog.
 * Dependencies are resolved from the container on each use.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using WindowsWidgets.Standard.Common.Models.Extension.Interfaces;
using WindowsWidgets.Standard.Common.Models.Services.Interfaces;
using WindowsWidgets.Standard.Core.Models.Core.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Components;
using WindowsWidgets.Standard.Core.Models.Repository.Core;
using WindowsWidgets.Standard.Core.Models.Repository.Interfaces;
using WindowsWidgets.Standard.Core.ViewModels.Pages.PopupPages.Dialogs;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Contexts.Interfaces;
using WindowsWidgets.Standard.Repository.Main.Models.DAL.WindowsWidgets.Queries.Interfaces;

namespace WindowsWidgets.Standard.Core.Models.Services
{
    /// <summary>
    /// Loads the saved widgets, launches those that pass validation and tells of the others.
    /// </summary>
    public class SaveService : ISaveService
    {
        public SaveService(IUnityContainer unityContainer)
        {
            UnityContainer = unityContainer;
        }

        private IUnityContainer UnityContainer { get; set; }

        private IAddOnRepository AddOnRepository => UnityContainer.Resolve<IAddOnRepository>();

        private IExtensionRepository ExtensionRepository => UnityContainer.Resolve<IExtensionRepository>();

        private ISaveRepository SaveRepository => UnityContainer.Resolve<ISaveRepository>();

        private IDialogService DialogService => UnityContainer.Resolve<IDialogService>();

        private IExtensionInstanceQuery ExtensionInstanceQuery => UnityContainer.Resolve<IWidgetRepository>().GetQuery<IExtensionInstanceQuery>();

        /// <summary>
        /// The rules that an instance must pass to run: its widget and its skin are installed.
        /// </summary>
        private List<ValidationInput> ValidationInputs { get; } = new List<ValidationInput>
        {
            new ValidationInput
            {
                // Rules run in this order, and both can fail for one instance, giving two
                // messages. The second message names the widget when it was found and falls back
                // to "the widget" otherwise.
                IsValidCondition = (instance, skin, widget) => widget != null,
                ErrorMsg = widget => "The widget's add-on is not installed.",
            },
            new ValidationInput
            {
                IsValidCondition = (instance, skin, widget) => skin != null,
                ErrorMsg = widget => $"The skin chosen for {widget?.DisplayName ?? "the widget"} is not installed.",
            },
        };

        public void ExecuteLoad()
        {
            LoadEnabled();
            LoadDisabled();
        }

        /// <summary>
        /// Launches the saved enabled widgets that pass validation, and lists the others in the
        /// load error dialog.
        /// </summary>
        public void LoadEnabled()
        {
            SaveRepository.EnabledExtensions = ExtensionInstanceQuery.GetInstances(true);
            // Validated once into a list, so the launches and the error check below see the same
            // outputs.
            var outputs = SaveRepository.EnabledExtensions.Select(Validate).ToList();
            foreach (var output in outputs.Where(output => !output.IsError))
            {
                // Startup launches pass false here, while LoadSingle passes true.
                ExtensionRepository.InsertInstance(output, false);
            }
            if (outputs.Any(output => output.IsError))
            {
                // The dialog gets every output, valid ones too. With three saved widgets and one
                // missing its skin, two are launched and the dialog lists all three, one of them
                // with IsError set.
                ShowErrorDialog("WidgetLoadErrorDialogUserControl", UnityContainer.Resolve<WidgetLoadErrorDialogViewModel>(), outputs);
            }
        }

        /// <summary>
        /// Only stores the list; disabled instances are neither validated nor launched.
        /// </summary>
        public void LoadDisabled() => SaveRepository.DisabledExtensions = ExtensionInstanceQuery.GetInstances(false);

        public Task ExecuteSave() => ExtensionRepository.SaveAllWidget();

        /// <summary>
        /// Launches a widget that the user asked for, or tells why it can't run.
        /// </summary>
        public void LoadSingle(ExtensionInstance extensionInstance)
        {
            var output = Validate(extensionInstance);
            if (output.IsError)
            {
                ShowErrorDialog("WidgetUserErrorDialogUserControl", UnityContainer.Resolve<WidgetUserErrorDialogViewModel>(), new List<ValidatedOutput> { output });
            }
            else
            {
                ExtensionRepository.InsertInstance(output, true);
            }
        }

        private void ShowErrorDialog(string pageName, WidgetErrorDialogBaseViewModel dialog, List<ValidatedOutput> outputs)
        {
            dialog.ValidatedOutputs = outputs;
            // The outputs are set first, so the view model has them when the dialog opens. The
            // returned task is not awaited, so loading goes on while the dialog is shown or while
            // it waits behind another one.
            DialogService.ShowCustomDialogAsync(pageName, dialog);
        }

        /// <summary>
        /// Finds the instance's installed catalogs and checks it against every rule.
        /// </summary>
        private ValidatedOutput Validate(ExtensionInstance instance)
        {
            // A missing catalog with a matching Id text gives null, which the rules then flag; for
            // example, the widget catalog is null for an instance whose add-on is gone.
            var output = new ValidatedOutput(instance,
                AddOnRepository.GetExtensionCatalogs<ISkinExtensionCatalog>().FirstOrDefault(catalog => catalog.Id.ToString() == instance.SkinCatalogId),
                AddOnRepository.GetExtensionCatalogs<IWidgetExtensionCatalog>().FirstOrDefault(catalog => catalog.Id.ToString() == instance.WidgetCatalogId));
            foreach (var rule in ValidationInputs.Where(rule => !rule.IsValidCondition(instance, output.SkinExtensionCatalog, output.WidgetExtensionCatalog)))
            {
                output.Messages.Add(rule.ErrorMsg(output.WidgetExtensionCatalog));
                output.IsError = true;
            }
            return output;
        }
    }
}
