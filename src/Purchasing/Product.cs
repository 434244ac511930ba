/*
 * Base of every product: subclasses define how Apply grants it and how IsConsumed reports it
 * owned, while display text defaults to name.
 */
namespace Purchasing
{
    /// <summary>
    /// Whatever a deal can hold.
    /// </summary>
    public abstract class Product
    {
        public string id;
        public string name;

        public abstract void Apply();

        public abstract bool IsConsumed();

        public virtual string GetDisplayName()
        {
            return name;
        }

        public virtual string GetDescription()
        {
            return string.Empty;
        }
    }
}
