namespace P31
{
    /// <summary>
    /// Binds a serialized field to the property of that name in the inspector.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class BindPropertyAttribute : System.Attribute
    {
        public BindPropertyAttribute(string propertyName)
        {
        }
    }

    /// <summary>
    /// Shows a header above the field in the inspector.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class QuickEditorHeaderAttribute : System.Attribute
    {
        public QuickEditorHeaderAttribute(string header)
        {
        }
    }
}
