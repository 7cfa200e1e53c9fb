using System;

namespace BRIVATIX.Entity.Common {
    /// <summary>
    /// The work an AutonomyThreadPool thread runs on one queued item; its return value goes to the
    /// pool's result callback.
    /// </summary>
    public delegate Object AutonomyCallback<T>(T state);
}
