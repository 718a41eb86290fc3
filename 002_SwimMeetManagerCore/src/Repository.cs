using Ninject;
using Ninject.Syntax;
using System;

namespace SwimMeetManager.Core {
    /// <summary>
    /// Static service locator over a Ninject kernel; Initialize must run before any Resolve call.
    /// </summary>
    public static class Repository {
        private static IKernel kernel;

        /// <summary>
        /// Calling again replaces the kernel, and passing null makes later Resolve calls throw.
        /// </summary>
        public static void Initialize(IKernel kernel) => Repository.kernel = kernel;

        public static T Resolve<T>() {
            CheckKernel();
            return kernel.Get<T>();
        }

        public static T Resolve<T>(string name) {
            CheckKernel();
            return kernel.Get<T>(name);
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
