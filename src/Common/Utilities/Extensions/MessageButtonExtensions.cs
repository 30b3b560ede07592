using WindowsWidgets.Standard.Common.Models.Core.Enumerators;

namespace WindowsWidgets.Standard.Common.Utilities.Extensions
{
    public static class MessageButtonExtensions
    {
        /// <summary>
        /// The caption of the confirm button.
        /// </summary>
        public static string ToConfirmButton(this MessageButton messageButton) => "OK";

        /// <summary>
        /// The caption of the reject button, or null where there is none.
        /// </summary>
        public static string ToRejectButton(this MessageButton messageButton)
            => messageButton == MessageButton.OKCancel ? "Cancel" : null;
    }
}
