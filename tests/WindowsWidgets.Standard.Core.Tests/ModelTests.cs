/*
 * Unit checks on two pieces of model logic, built without starting the app: how ServiceFunctions
 * picks a service by type, and how the user error dialog collects its messages. The assembly
 * attribute below applies to every test class in this project.
 */
using System;
using System.Collections.Generic;
using WindowsWidgets.Standard.Core.Models.Core;
using WindowsWidgets.Standard.Core.Models.Core.Interfaces;
using WindowsWidgets.Standard.Core.Models.Repository.Core;
using WindowsWidgets.Standard.Core.ViewModels.Pages.PopupPages.Dialogs;
using Xunit;

// The tests set the settings' environment variables, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WindowsWidgets.Standard.Core.Tests
{
    public class ModelTests
    {
        class FirstService : IService { }
        class SecondService : FirstService { }
        class OtherService : IService { }

        [Fact]
        public void GetServiceGivesTheFirstServiceOfTheTypeAndThrowsForNone()
        {
            var second = new SecondService();
            // OtherService comes first but is not a FirstService. SecondService is a FirstService
            // and is listed before the exact FirstService, so it is the one expected back.
            var functions = new ServiceFunctions(new IService[] { new OtherService(), second, new FirstService() });

            Assert.Same(second, functions.GetService<FirstService>());
            Assert.Throws<Exception>(() => new ServiceFunctions(new IService[] { second }).GetService<OtherService>());
        }

        [Fact]
        public void ErrorMessagesListEachMessageOfTheFailingOutputsOnceInFirstSeenOrder()
        {
            ValidatedOutput Output(bool isError, params string[] messages)
                => new ValidatedOutput(null, null, null) { IsError = isError, Messages = new List<string>(messages) };
            // Only outputs with IsError true count. From [b, a] and [a, d] the expected list is b,
            // a, d: the repeated a is dropped, and c is dropped because its output is not an
            // error.
            var dialog = new WidgetUserErrorDialogViewModel(null)
            {
                ValidatedOutputs = new List<ValidatedOutput> { Output(true, "b", "a"), Output(false, "c"), Output(true, "a", "d") }
            };

            Assert.Equal(new[] { "b", "a", "d" }, dialog.ErrorMessages);
        }
    }
}
