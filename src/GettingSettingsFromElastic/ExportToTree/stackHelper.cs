using System.Collections.Generic;

namespace GettingSettingsFromElastic.ExportToTree
{
    public static class stackHelper
    {
        /// <summary>
        /// Pushes the items onto the stack in their order, so the last one is on top.
        /// </summary>
        public static void popoutStack(Stack<string> stack, IEnumerable<string> items)
        {
            foreach (var item in items)
                stack.Push(item);
        }
    }
}
