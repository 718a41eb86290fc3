using Microsoft.Extensions.DependencyInjection;
using System;

namespace SwimMeetManager.Core {
    /// <summary>
    /// Static service locator over the program's service provider; Initialize must run before any Resolve call.
    /// </summary>
    public static class Repository {
        private static IServiceProvider kernel;

        /// <summary>
        /// Calling again replaces the kernel, and passing null makes later Resolve calls throw.
        /// </summary>
        public static void Initialize(IServiceProvider kernel) => Repository.kernel = kernel;

        public static T Resolve<T>() {
            CheckKernel();
            return kernel.GetRequiredService<T>();
        }

        public static T Resolve<T>(string name) {
            CheckKernel();
            return kernel.GetRequiredKeyedService<T>(name);
        }

        /// <summary>
        /// Fails early with a clear message instead of a bare null dereference inside Get.
        /// </summary>
        private static void CheckKernel() {
            if (kernel == null) {
                throw new NullReferenceException("kernel is not initialized");
            }
        }
    }
}
