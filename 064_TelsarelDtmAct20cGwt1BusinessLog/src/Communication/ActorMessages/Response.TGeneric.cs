/*
 * Holds either a result or the exception that replaced it; Value rethrows the exception, while
 * TryGetValue reports failure without throwing.
 */
namespace Telsarel.Dtm.Act20cGwt1.BusinessLogic.Communication.ActorMessages
{
    internal class Response<T>
    {
        private readonly T _value;

        public Response(T value)
        {
            _value = value;
        }

        public Response(System.Exception exception)
        {
            Exception = exception;
        }

        public System.Exception Exception { get; }

        public T Value
        {
            get
            {
                // Each read of a failed response throws again.
                if (Exception != null)
                {
                    throw Exception;
                }
                return _value;
            }
        }

        public bool TryGetValue(out T value)
        {
            // On failure this yields default(T), as the exception constructor leaves the field
            // unset.
            value = _value;
            return Exception == null;
        }
    }
}
