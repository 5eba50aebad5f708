using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Newtonsoft.Json;
using PedDocumentLib;

namespace BigBook
{
    /// <summary>
    /// Helpers over the book's RichTextBox. A block is found through its Tag: the ContentObject it
    /// shows, or the BookmarkObject of a bookmark section.
    /// </summary>
    public static class Extentions
    {
        public static T AsJson<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }

        public static string ToJson<T>(this T item)
        {
            return JsonConvert.SerializeObject(item);
        }

        /// <summary>
        /// The Tag of the nearest element at or above the pointer that has one of the given type;
        /// with no type, any Tag. Null when there is none.
        /// </summary>
        public static object ObjectOfCurentBlock(this TextPointer pointer, Type tagType = null)
        {
            DependencyObject element = pointer.Parent;
            while (element != null)
            {
                object tag = element is FrameworkContentElement ? ((FrameworkContentElement)element).Tag : (element as FrameworkElement)?.Tag;
                if (tag != null && (tagType == null || tagType.IsInstanceOfType(tag)))
                {
                    return tag;
                }
                element = LogicalTreeHelper.GetParent(element);
            }
            return null;
        }

        /// <summary>
        /// The ID of the content object at the pointer; at a bookmark section, the ID of the
        /// object it marks; 0 when there is none.
        /// </summary>
        public static int CurrentObjectID(this TextPointer pointer, Type tagType = null)
        {
            object tag = pointer.ObjectOfCurentBlock(tagType);
            if (tag is ContentObject)
            {
                return ((ContentObject)tag).ID;
            }
            if (tag is BookmarkObject)
            {
                return ((BookmarkObject)tag).ElementID;
            }
            return 0;
        }

        public static IEnumerable<Block> GetAllExercises(this RichTextBox rch)
        {
            return rch.GetTypedBlocks<ContentExercise>();
        }

        public static Block GetBlockById(this RichTextBox rch, int id)
        {
            return rch.GetTypedBlocks<ContentObject>().FirstOrDefault(x => ((ContentObject)x.Tag).ID == id);
        }

        /// <summary>
        /// Every block whose Tag is a T, table cells and list items included, in document order.
        /// </summary>
        public static IEnumerable<Block> GetTypedBlocks<T>(this RichTextBox rch)
        {
            return WithInnerBlocks(rch.Document.Blocks).Where(x => x.Tag is T);
        }

        private static IEnumerable<Block> WithInnerBlocks(IEnumerable<Block> blocks)
        {
            foreach (Block block in blocks)
            {
                yield return block;
                IEnumerable<Block> inner = Enumerable.Empty<Block>();
                if (block is Table)
                {
                    inner = ((Table)block).RowGroups.SelectMany(x => x.Rows).SelectMany(x => x.Cells).SelectMany(x => x.Blocks);
                }
                else if (block is List)
                {
                    inner = ((List)block).ListItems.SelectMany(x => x.Blocks);
                }
                foreach (Block innerBlock in WithInnerBlocks(inner))
                {
                    yield return innerBlock;
                }
            }
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (T item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// The action gets each item with its index.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T, int> action)
        {
            int index = 0;
            foreach (T item in items)
            {
                action(item, index++);
            }
        }

        /// <summary>
        /// Puts the caret at the start of the block and scrolls it into view.
        /// </summary>
        public static void BringIntoView(this RichTextBox rch, Block block)
        {
            if (block == null)
            {
                return;
            }
            rch.CaretPosition = block.ContentStart;
            block.BringIntoView();
            rch.Focus();
        }

        public static void BringIntoView(this RichTextBox rch, BookmarkObject bookmark)
        {
            rch.BringIntoView(rch.GetTypedBlocks<BookmarkObject>().FirstOrDefault(x => x.Tag == bookmark));
        }

        /// <summary>
        /// Brings the object's block into view; select marks its text (a search hit), and a
        /// verticalOffset of 0 or more scrolls the document there instead of to the block.
        /// </summary>
        public static void BringIntoView(this RichTextBox rch, ContentObject item, bool select, double verticalOffset)
        {
            Block block = rch.GetBlockById(item.ID);
            if (block == null)
            {
                return;
            }
            rch.BringIntoView(block);
            if (select)
            {
                rch.Selection.Select(block.ContentStart, block.ContentEnd);
            }
            if (verticalOffset >= 0)
            {
                rch.ScrollToVerticalOffset(verticalOffset);
            }
        }

        /// <summary>
        /// The first element of type T named name below parent in the visual tree. T is a
        /// FrameworkElement; the constraint says only class, so that this class loads where WPF
        /// does not (the tests' runtime).
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject parent, string name) where T : class
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T && ((FrameworkElement)child).Name == name)
                {
                    return child as T;
                }
                T found = child.FindVisualChild<T>(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
