namespace UnityEngine.PostProcessing
{
    /// <summary>
    /// Property access via set and get accessors
    /// </summary>
    public sealed class GetSetAttribute : PropertyAttribute
    {
        /// <summary>
        /// Name of the accessor
        /// </summary>
        public readonly string name;

        /// <summary>
        /// Starts false on every new attribute.
        /// </summary>
        public bool dirty = false;

        /// <summary>
        /// name refers to the accessor used to read and write the field.
        /// </summary>
        public GetSetAttribute(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Min value for a numeric field
    /// </summary>
    public sealed class MinAttribute : PropertyAttribute
    {
        /// <summary>
        /// Minimum value
        /// </summary>
        public readonly float min;

        /// <summary>
        /// min is the lower bound for the marked numeric field.
        /// </summary>
        public MinAttribute(float min)
        {
            this.min = min;
        }
    }

    /// <summary>
    /// Marks this parameter as holding a trackball setting
    /// </summary>
    public sealed class TrackballAttribute : PropertyAttribute
    {
        public readonly string method;

        /// <summary>
        /// method is stored as a plain string name.
        /// </summary>
        public TrackballAttribute(string method)
        {
            this.method = method;
        }
    }

    public sealed class TrackballGroupAttribute : PropertyAttribute
    {
        public TrackballGroupAttribute()
        {
        }
    }
}
