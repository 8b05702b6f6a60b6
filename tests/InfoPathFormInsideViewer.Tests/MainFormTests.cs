/*
 * Runs MainForm end to end on a sample template. Private fields and handlers are reached through
 * reflection, and the background worker's steps are run on the test thread. Each test opens the
 * template, selects tree nodes or detail rows, and then checks the tree, the detail list, the
 * search results, the cached preview HTML or the clipboard. The form is shown first so that
 * visibility and control layout behave as they do at run time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using InfoPathFormInsideViewer.Helper.Processor;
using Xunit;

namespace InfoPathFormInsideViewer.Tests
{
    /// <summary>
    /// Drives the main window the way its menu, tree, search box and detail list do. Needs a
    /// display (Xvfb).
    /// </summary>
    public class MainFormTests : IDisposable
    {
        private readonly MainForm _form = new MainForm();

        public MainFormTests()
        {
            // A control's Visible reads false while its form is hidden, so the visibility
            // assertions depend on this call.
            _form.Show();
        }

        public void Dispose()
        {
            _form.Dispose();
        }

        private T field<T>(string name)
        {
            // The field name must match MainForm's private field exactly; a renamed field makes
            // GetField return null and the test throw.
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_form);
        }

        private object call(string name, params object[] args)
        {
            // Any exception thrown by the called method arrives wrapped in a
            // TargetInvocationException.
            return typeof(MainForm).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_form, args);
        }

        /// <summary>
        /// What File > Open does once the dialog gives the file, with the worker's two steps run
        /// on this thread.
        /// </summary>
        private TreeView openSampleTemplate()
        {
            // The string that the extraction returns is the folder that the tree data is filled
            // from.
            string folderPath = (string)call("extractInfoPathTemplate", SampleTemplate.PackXsn());
            call("populateTreeData", folderPath);
            // Calls the completion handler with no sender, no result, no error and no
            // cancellation, as if the worker had ended normally.
            call("bkWorkerForPopulateDSTreeData_RunWorkerCompleted", null, new RunWorkerCompletedEventArgs(null, null, false));
            return field<TreeView>("trvDataSource");
        }

        private TreeNode findNode(TreeView tree, string path)
        {
            TreeNode found = null;
            // Each backslash-separated segment must match exactly one child node's text, because
            // Single throws on none or several. The first segment is looked up among the top-level
            // nodes.
            foreach (string text in path.Split('\\'))
            {
                found = (found == null ? tree.Nodes : found.Nodes).Cast<TreeNode>().Single(node => node.Text == text);
            }
            return found;
        }

        private ListView selectElement(string path)
        {
            TreeView tree = field<TreeView>("trvDataSource");
            // Setting the selection raises the tree's selection event; the tests rely on it to
            // fill the detail list.
            tree.SelectedNode = findNode(tree, path);
            return field<ListView>("lstvwMap");
        }

        [Fact]
        public void Start_ShowsMenuSearchTreeDetailListAndPreview()
        {
            Assert.Equal(new[] { "File", "About" }, field<MenuStrip>("mainMenu").Items.Cast<ToolStripItem>().Select(item => item.Text));
            // Five images, one for each ImageIndex value.
            Assert.Equal(5, field<ImageList>("dsTreeViewImageList").Images.Count);
            // Eight columns, matching the eight cells that each detail row is joined from below.
            Assert.Equal(8, field<ListView>("lstvwMap").Columns.Count);
            Assert.NotNull(field<WebBrowser>("wbView"));
            Assert.True(field<TextBox>("tbSearchKeyword").Visible);
        }

        [Fact]
        public void OpenTemplate_FillsTheTreeWithDataSourcesAndTheirElements()
        {
            TreeView tree = openSampleTemplate();

            TreeNode root = tree.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("Data Sources", root.Text);
            // Sorted, so the assertion doesn't depend on the order in which data sources are
            // added.
            Assert.Equal(new[] { "Codes", "myschema - (Main)", "Products - (ProductList)" }, root.Nodes.Cast<TreeNode>().Select(node => node.Text).OrderBy(text => text));

            TreeNode myFields = findNode(tree, @"Data Sources\myschema - (Main)\myFields");
            // Child nodes follow the schema's element order.
            Assert.Equal(new[] { "customerName", "orderDate", "shipping", "items", "notes", "orderCode" }, myFields.Nodes.Cast<TreeNode>().Select(node => node.Text));
            Assert.Equal((int)ImageIndex.MainDataSource, myFields.Parent.ImageIndex);
            Assert.Equal((int)ImageIndex.ElementGroup, myFields.ImageIndex);
            Assert.Equal((int)ImageIndex.ElementField, myFields.Nodes[0].ImageIndex);
            Assert.Equal("quantity", findNode(tree, @"Data Sources\myschema - (Main)\myFields\items\item\quantity").Text);
            Assert.Equal((int)ImageIndex.SecondaryDataSource, findNode(tree, @"Data Sources\Products - (ProductList)").ImageIndex);
            Assert.NotNull(findNode(tree, @"Data Sources\Products - (ProductList)\products\product\name"));
            Assert.True(field<Button>("btnDataSourceSearch").Enabled);
        }

        [Fact]
        public void ElementDetails_ListOneRowPerBoundViewOrOneNotApplicableRow()
        {
            openSampleTemplate();

            ListView details = selectElement(@"Data Sources\myschema - (Main)\myFields\customerName");
            // customerName is bound in two views, so there are two rows, and they differ only in
            // the last three cells. They are sorted because their order is not fixed.
            Assert.Equal(
                new[]
                {
                    @"myschema|Data Sources\myschema - (Main)\myFields\customerName|customerName|Field|string|Order Entry|view1|CTRL1",
                    @"myschema|Data Sources\myschema - (Main)\myFields\customerName|customerName|Field|string|Summary|view2|CTRL11",
                },
                details.Items.Cast<ListViewItem>().Select(row => string.Join("|", row.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(cell => cell.Text))).OrderBy(text => text));

            details = selectElement(@"Data Sources\myschema - (Main)\myFields\shipping");
            // A group with no bound control still gets one row, with "N/A" in the last four cells.
            Assert.Equal(
                @"myschema|Data Sources\myschema - (Main)\myFields\shipping|shipping|Group|N/A|N/A|N/A|N/A",
                string.Join("|", details.Items.Cast<ListViewItem>().Single().SubItems.Cast<ListViewItem.ListViewSubItem>().Select(cell => cell.Text)));
        }

        [Fact]
        public void Search_ListsMatchingElementsAndSelectsTheOriginalNode()
        {
            TreeView tree = openSampleTemplate();
            TreeView results = field<TreeView>("trvSearchResult");

            // Without case sensitivity, "Name" matches both "customerName" and the product's
            // "name".
            field<TextBox>("tbSearchKeyword").Text = "Name";
            field<Button>("btnDataSourceSearch").PerformClick();
            Assert.Equal(new[] { "customerName", "name" }, results.Nodes.Cast<TreeNode>().Select(node => node.Text));
            Assert.True(results.Visible);
            Assert.False(tree.Visible);

            // With case sensitivity, the lowercase "name" no longer matches.
            field<CheckBox>("cbCaseSensitive").Checked = true;
            field<Button>("btnDataSourceSearch").PerformClick();
            TreeNode found = results.Nodes.Cast<TreeNode>().Single();
            Assert.Equal("customerName", found.Text);

            results.SelectedNode = found;
            // Selecting a result selects the same node object in the data source tree, which fills
            // the detail list with the two rows seen for customerName.
            Assert.Same(findNode(tree, @"Data Sources\myschema - (Main)\myFields\customerName"), tree.SelectedNode);
            Assert.Equal(2, field<ListView>("lstvwMap").Items.Count);

            field<RadioButton>("rdbtnDataSource").Checked = true;
            Assert.True(tree.Visible);
            Assert.False(results.Visible);
        }

        [Fact]
        public void Preview_RendersTheViewOfTheSelectedRowFromTheTemplate()
        {
            openSampleTemplate();
            ListView details = selectElement(@"Data Sources\myschema - (Main)\myFields\customerName");

            // Selecting the row renders its view and stores the HTML under the view's internal
            // name.
            details.Items.Cast<ListViewItem>().Single(row => row.SubItems[6].Text == "view1").Selected = true;

            string html = field<Dictionary<string, string>>("_cachedViewHTML")["view1"];
            Assert.Contains("xd:CtrlId=\"CTRL1\"", html);
            Assert.Contains("Sample Customer", html);
            Assert.Contains("Catalog:", html);
            Assert.DoesNotContain("Sorry", html);

            string xsl = File.ReadAllText(Path.Combine(SampleTemplate.FolderPath, "view1.xsl"));
            // Runs the processors in the order the form uses. The assertions hold only if,
            // together, they leave no choose, no GetDOM call and no comment in view1.xsl.
            foreach (IViewXSLProcessor processor in (List<IViewXSLProcessor>)call("getViewProcessors"))
            {
                xsl = processor.Process(xsl);
            }
            Assert.DoesNotContain("xsl:choose", xsl);
            Assert.DoesNotContain("GetDOM", xsl);
            Assert.DoesNotContain("<!--", xsl);
        }

        [Fact]
        public void Copy_PutsTheClickedCellOrTheWholeRowOnTheClipboard()
        {
            openSampleTemplate();
            ListView details = selectElement(@"Data Sources\myschema - (Main)\myFields\orderDate");
            // Bounds of the third cell, which holds the element name.
            System.Drawing.Rectangle cell = details.Items[0].SubItems[2].Bounds;

            // A right click 2 pixels inside the cell, so the handler's hit test finds that cell.
            call("lstvwMap_MouseClick", details, new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0));
            field<ToolStripMenuItem>("lstViewCopy").PerformClick();
            Assert.Equal("orderDate", Clipboard.GetText());

            field<ToolStripMenuItem>("copyTheWholeRowToolStripMenuItem").PerformClick();
            // The whole row is copied with a tab after every cell, the last one included.
            Assert.Equal("myschema\t" + @"Data Sources\myschema - (Main)\myFields\orderDate" + "\torderDate\tField\tdate\tOrder Entry\tview1\tCTRL2\t", Clipboard.GetText());
        }

        [Fact]
        public void About_OpensTheDialogWithTheProgramsNameAndVersion()
        {
            string shownText = null;
            // A Forms timer ticks on this thread's message loop, which keeps running while the
            // dialog is open. That lets it read the label and close the dialog, so PerformClick
            // can return.
            Timer closer = new Timer { Interval = 100 };
            closer.Tick += (sender, e) =>
            {
                Form about = Application.OpenForms.OfType<AboutForm>().FirstOrDefault();
                if (about != null)
                {
                    // Stopped before closing, so a later tick can't act again.
                    closer.Stop();
                    shownText = about.Controls.OfType<Label>().Single().Text;
                    about.Close();
                }
            };
            closer.Start();

            field<ToolStripMenuItem>("aboutToolStripMenuItem").PerformClick();

            // The version comes from the assembly's metadata.
            Assert.Equal("InfoPathFormInsideViewer" + Environment.NewLine + "Version 1.0.0.0", shownText);
        }

        [Fact]
        public void Exit_ClosesTheWindow()
        {
            field<ToolStripMenuItem>("exitToolStripMenuItem").PerformClick();

            // Closing a form that was shown without a dialog disposes it; the Dispose call at the
            // end of the test then has no further effect.
            Assert.True(_form.IsDisposed);
        }
    }
}
