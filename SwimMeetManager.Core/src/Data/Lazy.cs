/*
 * Resolves a service from Repository on first Value access and caches it; Repository must be
 * initialized by then or that first access throws.
 */
namespace SwimMeetManager.Core.Data {
    public class Lazy<T> where T : class {
        private T value;

        public T Value {
            get {
                if (this.value == null) {
                    this.value = Repository.Resolve<T>();
                }

                return this.value;
            }
        }
    }
}
