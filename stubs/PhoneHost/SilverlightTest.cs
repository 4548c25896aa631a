// Stand-in for Microsoft.Silverlight.Testing, the Silverlight unit test framework, which does not run
// here: the base class SilverlightTest with the work queue of an [Asynchronous] test. The queue runs
// each step as it is added, in order, on the test's own thread, so that its asserts fail the test.
using System;
using System.Threading;

namespace Microsoft.Silverlight.Testing
{
    [AttributeUsage(AttributeTargets.Method)]
    public class AsynchronousAttribute : Attribute
    {
    }

    public class SilverlightTest
    {
        /// <summary>
        /// Waits until the condition holds, for 30 seconds at most.
        /// </summary>
        public void EnqueueConditional(Func<bool> condition)
        {
            DateTime end = DateTime.UtcNow.AddSeconds(30);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                    throw new TimeoutException("The condition did not hold within 30 seconds.");
                Thread.Sleep(10);
            }
        }

        public void EnqueueCallback(Action callback)
        {
            callback();
        }

        /// <summary>
        /// Every step has already run when this is called, so the test ends as its method returns.
        /// </summary>
        public void EnqueueTestComplete()
        {
        }
    }
}
