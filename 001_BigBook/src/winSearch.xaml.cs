/*
 * Provides a search window over an open book. It searches the text of the book's content objects
 * and the bookmark blocks in the shown rich text box, and it jumps to a page or chapter.
 * SearchText builds a result list for the chosen search type and preselects the first hit that
 * lies after the caret's current object. Search acts on whichever control raised it: a list pick,
 * a jump, a tree pick, or the search box. InitTree must run before the Add methods, which grow a
 * contents tree through the shared FirstNode, LastUnit, LastChapter, LastHeader1 and LastNode
 * cursors. Closing only hides the window, so one instance is reused.
 */
using Microsoft.Win32;
using PedDocumentLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;

using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

using forms = System.Windows.Forms;
using printing = System.Drawing.Printing;
using Button = System.Windows.Controls.Button;
using RadioButton = System.Windows.Controls.RadioButton;
using MessageBox = System.Windows.MessageBox;
using System.Text.RegularExpressions;
using DateTime = System.DateTime;
using System.Windows.Resources;
using Color = System.Drawing.Color;
using BigBook.Models.Stat;

namespace BigBook {
	/// <summary>
	/// Interaction logic for winSearch.xaml
	/// </summary>

	public partial class winSearch : Window {
		/// <summary>
		/// The document model whose objects are searched; innerDoc is the rich text box that shows
		/// it and is scrolled to each target.
		/// </summary>
		private PEDDocument innerPedDoc;
		private RichTextBox innerDoc;
		/// <summary>
		/// Matches one or more digits only, so that typing in the jump box can be filtered.
		/// </summary>
		Regex reg = new Regex("^[0-9]+$");
		/// <summary>
		/// Page image and page label of the picture view; a page jump updates them when the rich
		/// text box is hidden.
		/// </summary>
		Image _OnePageImg;
		TextBlock _LblPageLbl;

		public winSearch(RichTextBox Rch, PEDDocument PedDoc, Image OnePageImg, TextBlock LblPageLbl)
		{
			InitializeComponent();
			_OnePageImg = OnePageImg;
			_LblPageLbl = LblPageLbl;
			innerDoc = Rch;
			innerPedDoc = PedDoc;
			// Typed input that is not all digits is marked handled and so never reaches the jump
			// box.
			txbxJump.PreviewTextInput += (s, e) =>
			{
				e.Handled = !reg.IsMatch(e.Text);
			};
			CommandBindings.Add(new CommandBinding(NavigationCommands.Search,
			(s, e) =>
			{
				Search(e.Source as Control);
			}));
			// LayoutUpdated fires many times, and the template parts may not exist yet; each part
			// found adds one to _loaded, and the handler stops working once the count reaches 3.
			tabCtrl.LayoutUpdated += (s1, e1) =>
			{
				if (_loaded == 3)
				{
					return;
				}

				var tabpanel = tabCtrl.FindVisualChild<TabPanel>("HeaderPanel");
				if (tabpanel != null)
				{
					tabpanel.Margin = new Thickness(0);
					_loaded++;
				}
				var border1 = cmbxSearchType.FindVisualChild<Border>("templateRoot");
				if (border1 != null)
				{
					border1.Background = System.Windows.Media.Brushes.Transparent;
					_loaded++;
				}
				var border2 = cmbxJumpType.FindVisualChild<Border>("templateRoot");
				if (border2 != null)
				{
					border2.Background = System.Windows.Media.Brushes.Transparent;
					_loaded++;
				}
			};

			PreviewKeyDown += WinSearch_PreviewKeyDown;
			txbxSearch.Focus();
			txbxSearch.SelectedText = txbxSearch.Text;
		}

		private void WinSearch_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				Visibility = Visibility.Hidden;
			}
		}

		/// <summary>
		/// Selects the next result cyclically and jumps to it; with 5 items, index 4 goes to 0, and
		/// with no selection (-1) it goes to 0.
		/// </summary>
		public void MoveNext()
		{
			var idx = lstsearchResult.SelectedIndex;
			if (lstsearchResult.Items.Count == 0)
			{
				return;
			}
			var next = (idx + 1) % lstsearchResult.Items.Count;//cyclic next item

			lstsearchResult.SelectedIndex = next;
			Search(lstsearchResult);
		}

		/// <summary>
		/// Cancels the close and keeps the window visible.
		/// </summary>
		private void WinTree_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			Visibility = Visibility.Visible;
			e.Cancel = true;
		}

		/// <summary>
		/// Key is the search text and Value its hits; Search compares Key with the search box to
		/// decide between stepping to the next hit and searching again.
		/// </summary>
		public KeyValuePair<string, IEnumerable<KeyValuePair<object, string>>> SearchResults { get; set; }

		public void SearchText()
		{
            #region statistic

			// Logs a string search event for this document before searching.
			var studentId = BigBook.Properties.Settings.Default.MathMLStyle;
			studentId = PEDDocument.ZipString(studentId);
			// An empty zipped student id is logged as "0".
			studentId = studentId == string.Empty ? "0" : studentId;
			Models.Stat.LogBuffer.AddLog(studentId, LogLine.LogEvents.String_Search, innerPedDoc.DocumentID);
			#endregion
			IEnumerable<KeyValuePair<object, string>> query = null;
			object first = null;

			// ID of the object at the caret, used to choose which hit is preselected.
			var curObjId = innerDoc.Selection.Start.CurrentObjectID();

			var allObjects = innerPedDoc.AllMyObjects().Where(x => x.TextContent != null);
			// The search type is the Name of the selected combo box item, matched against the
			// names of the elements used in the cases below.
			var searchType = ((ComboBoxItem)cmbxSearchType.SelectedValue).Name;

			switch (searchType)
			{
				case nameof(All):

					var blcQuery = innerDoc.GetTypedBlocks<BookmarkObject>().Where(x => ((BookmarkObject)x.Tag).Value != null && ((BookmarkObject)x.Tag).Value.Contains(txbxSearch.Text)).Select(x => new KeyValuePair<object, string>(x, ((BookmarkObject)x.Tag).Value));
					var contentQuery = allObjects.Where(x => x.TextContain(txbxSearch.Text)).Select(x => new KeyValuePair<object, string>(x, x.TextContent));

					// Union drops pairs that compare equal, so a repeated block or object appears
					// once.
					query = blcQuery.Union(contentQuery);

					// Picks the first hit past the caret, comparing an object's ID or a block
					// bookmark's ElementID; with the caret on ID 40 and hits 12, 55 and 70, hit 55
					// is chosen, and with none past it nothing is selected.
					first = query.FirstOrDefault(x => (x.Key is ContentObject && ((ContentObject)x.Key).ID > curObjId) || (x.Key is Block && ((BookmarkObject)((Block)x.Key).Tag).ElementID > curObjId));

					break;

				case nameof(Header):

					query = allObjects.Where(x => x.ObjectType == ContentObject.ContentType.Heading && x.TextContain(txbxSearch.Text)).Select(x => new KeyValuePair<object, string>(x, x.TextContent));

					// This early assignment is replaced by the one after the empty check.
					lstsearchResult.ItemsSource = query;

					first = query.FirstOrDefault(x => ((ContentObject)x.Key).ID > curObjId);
					break;

				case nameof(Bookmark):

					var blcQ = innerDoc.GetTypedBlocks<BookmarkObject>().Where(x => ((BookmarkObject)x.Tag).Value != null && ((BookmarkObject)x.Tag).Value.Contains(txbxSearch.Text)).Select(x => new KeyValuePair<object, string>(x, ((BookmarkObject)x.Tag).Value));
					var contentQ = allObjects.Where(x => (x.BookmarkID != 0 || x.ObjectType == ContentObject.ContentType.Image) && x.TextContain(txbxSearch.Text)).Select(x => new KeyValuePair<object, string>(x, x.TextContent));

					query = blcQ.Union(contentQ);

					first = query.FirstOrDefault(x => (x.Key is ContentObject && ((ContentObject)x.Key).ID > curObjId) || (x.Key is Block && ((BookmarkObject)((Block)x.Key).Tag).ElementID > curObjId));

					break;

				case nameof(Footnote):

					query = allObjects.Where(x => x.ObjectType == ContentObject.ContentType.Footnote && x.TextContain(txbxSearch.Text)).Select(x => new KeyValuePair<object, string>(x, x.TextContent));

					first = query.FirstOrDefault(x => ((ContentObject)x.Key).ID > curObjId);

					break;

				default:
					break;
			}

			SearchResults = new KeyValuePair<string, IEnumerable<KeyValuePair<object, string>>>(txbxSearch.Text, query);

			// With no hits a message is shown and the list keeps its previous items.
			if (!SearchResults.Value.Any())
			{
				System.Windows.MessageBox.Show(BigBook.Properties.Resources.NoResults, BigBook.Properties.Resources.NoResults, MessageBoxButton.OK, MessageBoxImage.Information);
				return;
			}
			lstsearchResult.ItemsSource = SearchResults.Value;
			lstsearchResult.Focus();
			// first can be null, so the index is checked before scrolling.
			lstsearchResult.SelectedItem = first;
			if (lstsearchResult.SelectedIndex >= 0 && lstsearchResult.SelectedIndex < lstsearchResult.Items.Count)
			{
				lstsearchResult.ScrollIntoView(lstsearchResult.Items[lstsearchResult.SelectedIndex]);
			}
		}

		public void Search(object sender, RoutedEventArgs e = null)
		{
			// The kind or name of the raising control decides what Search does.
			var control = sender as Control;

			if (control is ListBox || control is ListBoxItem)//if pressed list
			{
				// Read as a nullable pair so an empty selection returns without acting.
				var kvPair = lstsearchResult.SelectedItem as KeyValuePair<object, string>?;
				if (!kvPair.HasValue)
				{
					return;
				}

				if (kvPair.Value.Key is Block)
				{
					innerDoc.BringIntoView((kvPair.Value.Key as Block).Tag as BookmarkObject);
				}
				else
				{
					var co = kvPair.Value.Key as ContentObject;

					// A hit inside a table is not navigated to, and the window stays open.
					if (innerPedDoc.MyObjects.Any(x => x.ID == co.ContainerID && x.ObjectType == ContentObject.ContentType.Table))//if search is to be done inside a table
					{
						return;
					}
					innerDoc.BringIntoView(co, true, -1d);
				}
				Visibility = Visibility.Hidden;
			}
			else if (control.Name == nameof(txbxJump) || control.Name == nameof(searchPageBtn))//if pressed jump to page or jump to chapter
			{
				var number = txbxJump.Text;
				// An empty box or a number too long for an int is page or chapter 0, which no book
				// has, so it is not found.
				int.TryParse(number, out int jump);
				var jumptype = ((ComboBoxItem)cmbxJumpType.SelectedValue).Name;
				ContentObject first = null;

				switch (jumptype)
				{
					case nameof(Page):
						// The visibility of the rich text box tells the document view from the
						// picture view.
						if (innerDoc.Visibility == Visibility.Visible)//documnet view
						{
							// Looks for the exact page marker; otherwise it warns and takes the
							// last marker with a smaller page, so with markers 55, 56 and 60 a
							// jump to 57 lands on 56.
							first = innerPedDoc.AllMyObjects().FirstOrDefault(x => x.PageNumber == jump && x.ObjectType == ContentObject.ContentType.OriginalPageNumber);
							if (first == null)
							{
								System.Windows.MessageBox.Show(BigBook.Properties.Resources.PageNotFound);
								first = innerPedDoc.AllMyObjects().LastOrDefault(x => x.PageNumber < jump && x.ObjectType == ContentObject.ContentType.OriginalPageNumber);
							}
						}
						else if (innerDoc.Visibility == Visibility.Hidden)//pic view
						{
							// In the picture view the page image is shown directly and first stays
							// null, so the document is not scrolled.
							var OnePage = innerPedDoc.Pages.GetPage(jump);
							if (OnePage != null && OnePage.PageImage != null && OnePage.PageImage.Bitmap != null)
							{
								_OnePageImg.Source = OnePage.PageImage.Bitmap;
								_LblPageLbl.Text = number;
							}
						}
						break;

					case nameof(Chapter):
						// A chapter number matches the SeperationIndex of a chapter break.
						first = innerPedDoc.AllMyObjects().OfType<ContentDocumentSeperation>().FirstOrDefault(x => x.ObjectType == ContentObject.ContentType.ChapterBrake && x.SeperationIndex == jump);
						break;

					default:
						break;
				}
				if (first != null)
				{
					innerDoc.BringIntoView(first, false, -1d);
				}

				Visibility = Visibility.Hidden;
			}
			else if (control is TreeView || control is TreeViewItem)
			{
				// Tree items carry their block in DataContext; the root has none, so picking it
				// goes to the document's first block.
				var tag = (tree.SelectedItem as TreeViewItem)?.DataContext as Block;
				if (tag == null)
				{
					innerDoc.BringIntoView(innerDoc.Document.Blocks.FirstBlock);
				}
				else
				{
					innerDoc.BringIntoView(tag);
				}
				Visibility = Visibility.Hidden;
			}
			else
			{
				// An empty search box does nothing but return focus to the document.
				if (txbxSearch.Text != string.Empty)
				{
					var str = txbxSearch.Text;
					if (SearchResults.Key == str)
					{
						MoveNext();
						return;
					}
					SearchText();
					return;
				}
			}
			// Reached after a list, jump or tree action, or when the search box is empty.
			innerDoc.Focus();
		}

		/// <summary>
		/// Starts the contents tree at a root node; every Add method needs FirstNode set here.
		/// </summary>
		public void InitTree(string DocumentName)
		{
			FirstNode = new TreeViewItem { Header = DocumentName };
			LastNode = FirstNode;
			tree.Items.Add(FirstNode);
			FirstNode.IsExpanded = true;
		}

		/// <summary>
		/// A chapter goes under the current unit, or under the root when no unit has been added,
		/// and becomes LastNode so level-1 headers nest under it.
		/// </summary>
		public void AddChapter(ContentObject Ob, Block blc)
		{
			LastChapter = new TreeViewItem();
			LastNode = LastChapter;
			// Headers of the new chapter do not go under the previous chapter's level-1 header.
			LastHeader1 = null;
			LastChapter.DataContext = blc;
			LastChapter.Header = Ob.TextContent;
			LastChapter.Name = "treeitem";

			if (LastUnit != null)
			{
				LastUnit.Items.Add(LastChapter);
			}
			else
			{
				FirstNode.Items.Add(LastChapter);
			}
		}

		/// <summary>
		/// A level-1 header goes under LastNode, which is the latest chapter, unit or root, and
		/// receives later level-2 headers.
		/// </summary>
		public void AddHeader1(ContentObject Ob, Block blc)
		{
			TreeViewItem CurrentNode = new TreeViewItem();
			CurrentNode.DataContext = blc;
			CurrentNode.Header = Ob.TextContent;
			CurrentNode.Name = "treeitem";
			LastNode.Items.Add(CurrentNode);
			LastHeader1 = CurrentNode;
		}

		/// <summary>
		/// A level-2 header nests under the latest level-1 header when there is one, otherwise
		/// under LastNode.
		/// </summary>
		public void AddHeader2(ContentObject Ob, Block blc)
		{
			TreeViewItem CurrentNode = new TreeViewItem();
			CurrentNode.DataContext = blc;
			CurrentNode.Header = Ob.TextContent;
			CurrentNode.Name = "treeitem";
			if (LastHeader1 != null)
			{
				LastHeader1.Items.Add(CurrentNode);
			}
			else
			{
				LastNode.Items.Add(CurrentNode);
			}
		}

		/// <summary>
		/// Units always sit directly under the root.
		/// </summary>
		public void AddUnit(ContentObject Ob, Block blc)
		{
			// Clears the chapter and its level-1 header so that what follows nests under this unit.
			LastChapter = null;
			LastHeader1 = null;
			LastUnit = new TreeViewItem();
			LastUnit.DataContext = blc;
			LastUnit.Header = Ob.TextContent;
			LastUnit.Name = "treeitem";
			FirstNode.Items.Add(LastUnit);
			LastNode = LastUnit;
		}

		/// <summary>
		/// Removing before adding keeps one double-click handler even if Loaded fires again.
		/// </summary>
		private void TrreitmLoaded(object sender, RoutedEventArgs e)
		{
			(sender as TreeViewItem).MouseDoubleClick -= Search;
			(sender as TreeViewItem).MouseDoubleClick += Search;
		}

		private void TxbxSearch_GotFocus(object sender, RoutedEventArgs e)
		{
			(sender as System.Windows.Controls.TextBox).SelectAll();
		}

		/// <summary>
		/// A click on this grid hides the window.
		/// </summary>
		private void UniformGrid_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			Visibility = Visibility.Hidden;
		}

		/// <summary>
		/// The window hides as soon as it loses activation.
		/// </summary>
		protected override void OnDeactivated(EventArgs e)
		{
			base.OnDeactivated(e);
			Visibility = Visibility.Hidden;
		}

		/// <summary>
		/// Cursors of the tree being built; the Add methods read and move them in document order.
		/// </summary>
		public TreeViewItem FirstNode, LastChapter, LastHeader1, LastUnit, LastNode;

		private void SerchBtn_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// An exception from Search is shown, and the window stays as it was.
				Search(sender, e);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Any exception from a page or chapter jump is shown as a message instead of escaping the
		/// handler.
		/// </summary>
		private void SearchPageBtn_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				Search(sender, e);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Closing is cancelled and the window hidden, so later searches reuse this instance and
		/// its results.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			Visibility = Visibility.Hidden;
			e.Cancel = true;
		}

		/// <summary>
		/// Counts the template parts found by the layout handler; at 3 it stops searching for them.
		/// </summary>
		int _loaded = 0;
	}
}
