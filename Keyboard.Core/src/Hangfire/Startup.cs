/*
 * Points Hangfire's global configuration at SQL Server storage for "Default", with five-minute
 * batch and invisibility timeouts, page locks on dequeue and global locks turned off. Init must
 * run before Hangfire servers or clients use storage.
 */
using System;
using Hangfire;
using Hangfire.SqlServer;

namespace Keyboard.Core.Hangfire
{
    public class Startup
    {
        public static void Init()
        {
            var option = new SqlServerStorageOptions
            {
                CommandBatchMaxTimeout = TimeSpan.FromMinutes(5),
                SlidingInvisibilityTimeout = TimeSpan.FromMinutes(5),
                QueuePollInterval = TimeSpan.Zero,
                UseRecommendedIsolationLevel = true,
                UsePageLocksOnDequeue = true,
                DisableGlobalLocks = true
            };
            GlobalConfiguration.Configuration.UseSqlServerStorage("Default", option);
        }
    }
}
