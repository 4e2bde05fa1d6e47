using System.Windows;

namespace WPFCommonControls.ExtensionMethods
{
    /// <summary>
    /// Extension methods for searching the element trees.
    /// </summary>
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// Returns the first descendant of type T in the logical tree, depth first, or null.
        /// </summary>
        public static T FindChildInLogicalTree<T>(this DependencyObject parent) where T : DependencyObject
        {
            foreach (var child in LogicalTreeHelper.GetChildren(parent))
            {
                var dependencyChild = child as DependencyObject;
                if (dependencyChild == null)
                    continue;

                var found = dependencyChild as T ?? dependencyChild.FindChildInLogicalTree<T>();
                if (found != null)
                    return found;
            }
            return null;
        }
    }
}
