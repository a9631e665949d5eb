/*
 * Generic singleton base that creates one instance per T in a static field initializer, using T's
 * parameterless constructor.
 */
namespace TKCApp
{
	public abstract class Singleton<T> where T : Singleton<T>, new()
	{
        private static T _instance = new T();

        public static T Instance { get => _instance; }

        protected Singleton() { }
    }
}
