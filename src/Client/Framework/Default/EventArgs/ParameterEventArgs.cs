/*
 * A generic event argument holding one read-only value of type T, set at construction.
 */
namespace PELDEBEX.Client.Framework.Default.EventArgs
{
    /// <summary>
    /// Carries one value.
    /// </summary>
    public class ParameterEventArgs<T> : System.EventArgs
    {
        public ParameterEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
