/*
 * Checks two Android widgets on a running app: the input dialog with a list of earlier entries,
 * and the item menu of a row. Each test starts the app and exits the host in finally, so a failed
 * assertion does not leave the app running for the next test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using MelteRex.Droid;
using ObveDex.Mobile.Common;
using Xunit;
using static ObveDex.Tests.Job.JobManagerScreenTests;

namespace ObveDex.Tests.Widgets
{
    /// <summary>
    /// The input dialog with a list of earlier entries (as for a point name), and the item menu
    /// of a row, on the Android screens.
    /// </summary>
    public class InputDialogTests
    {
        [Fact]
        public void DialogWithEarlierEntries_OneEnterRaisesOKOnce_AndCancelRaisesCancel()
        {
            StartApp();
            try
            {
                var dialog = new CustomInputDialog(Host.CurrentActivity, new List<SelectItemData> { new SelectItemData("P1", "P1") }, false, false);
                dialog.SetData("P2", 1, 32, typeof(string));
                int ok = 0, cancel = 0;
                dialog.ButtonOKClick += (s, e) => ok++;
                dialog.ButtonCancelClick += (s, e) => cancel++;
                dialog.Show();

                // Enter in the dialog's only text field counts as OK, and the count shows that it
                // is raised once.
                Host.Key(Host.Views(Host.TopWindowView).OfType<EditText>().Single(), Keycode.Enter);
                Assert.Equal(1, ok);
                Assert.True(Host.AnswerDialog(Host.Dialogs.Last(), DialogButtonType.Negative));
                Assert.Equal(1, cancel);
            }
            finally
            {
                Host.Exit();
            }
        }

        [Fact]
        public void ItemMenu_WithOneUsableItemAmongSeveral_RunsThatItem()
        {
            StartApp();
            try
            {
                int clicked = 0;
                var list = new List<SelectItemData>
                {
                    new SelectItemData(0, "Detail"),
                    new SelectItemData(1, "Delete") { Click = (s, e) => clicked++ },
                };
                // Only the second entry has a Click handler, and the count is checked straight
                // after Show with nothing picked, so Show must run that item itself.
                new CustomPopupMenu(Host.CurrentActivity, Host.TopWindowView).Show(list);
                Assert.Equal(1, clicked);
            }
            finally
            {
                Host.Exit();
            }
        }
    }
}
