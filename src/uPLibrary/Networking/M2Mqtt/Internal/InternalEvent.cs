namespace uPLibrary.Networking.M2Mqtt.Internal
{
    /// <summary>
    /// Represents an internal event originated by library
    /// </summary>
    public abstract class InternalEvent
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected InternalEvent()
        {
        }
    }
}
