/*
 * Checks DialogViewModelBase's open and close rules with a subclass that counts how often its
 * Opened and Closed hooks run.
 */
using System.Collections.Generic;
using GalvaVia.Messaging;
using GalvaVia.ViewModel;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace TestProject1.Tests
{
    [TestClass]
    public class DialogViewModelBaseTests
    {
        private class SampleDialog : DialogViewModelBase
        {
            public int OpenedCount, ClosedCount;

            public override void Opened() { OpenedCount++; }

            public override void Closed() { ClosedCount++; }
        }

        [TestMethod]
        public void OpenTellsReceiversFirstThenOpensOnce()
        {
            var dialog = new SampleDialog();
            var openWhenReceived = new List<bool>();
            // Records IsOpen at the moment a string message equal to the dialog's ToString
            // arrives.
            Messenger.Default.Register<string>(message =>
            {
                if (message == dialog.ToString())
                    openWhenReceived.Add(dialog.IsOpen);
            });
            var changed = new List<string>();
            dialog.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // Each call is made twice, to check that a second Open or Close does nothing.
            dialog.Open();
            dialog.Open();
            dialog.Close();
            dialog.Close();

            // One message, received while IsOpen was still false: receivers hear of the opening
            // before the state changes.
            CollectionAssert.AreEqual(new[] { false }, openWhenReceived);
            // IsOpen changes exactly twice, once on opening and once on closing.
            CollectionAssert.AreEqual(new[] { "IsOpen", "IsOpen" }, changed);
            Assert.AreEqual(1, dialog.OpenedCount);
            Assert.AreEqual(1, dialog.ClosedCount);
            Assert.IsFalse(dialog.IsOpen);
        }
    }
}
