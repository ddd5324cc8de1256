/*
 * Declares the wait-for-trigger event delegate, which takes a sender and EventArgs.
 */
using System;

namespace Agilent.Physics
{
    public delegate void WaitForTriggerEventHandler(object sender, EventArgs e);
}
