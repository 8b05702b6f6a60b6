/*
 * Main window of a viewer for InfoPath templates. Opening a template extracts the .xsn file to a
 * temporary folder on the UI thread. A BackgroundWorker then builds the data source tree through
 * populateTreeData, which hands each finished node to the UI thread by Invoke and waits on
 * nodeAddedEvent before going on. Selecting a tree node fills the detail list through
 * processNodeSelected. Selecting a list row produces the view HTML, from _cachedViewHTML or newly
 * generated, and the browser's DocumentCompleted handler restyles the bound element. A search
 * copies matching nodes into a second tree that lies over the first, and
 * _SearchResultNodeToDataSourceNodeDict links each copy back to its source node.
 */
namespace InfoPathFormInsideViewer
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;
    using CabLib;
    using InfoPathFormInsideViewer.Helper;
    using InfoPathFormInsideViewer.Helper.Processor;
    using InfoPathFormInsideViewer.Model;
    using InfoPathFormInsideViewer.UIDataClass;

    public partial class MainForm : Form
    {
        /// <summary>
        /// Text of the list view cell that was right-clicked last.
        /// </summary>
        private string _currentSelectItemText = string.Empty;

        /// <summary>
        /// Tab-separated text of the list view row that was right-clicked last.
        /// </summary>
        private string _currentSelectRowText = string.Empty;

        /// <summary>
        /// Cached generated view HTML, avoiding repeated generation.
        /// </summary>
        private Dictionary<string, string> _cachedViewHTML;

        /// <summary>
        /// Use this event to wait for the node to be added in the tree,
        /// because we are using background thread.
        /// </summary>
        private AutoResetEvent nodeAddedEvent = new AutoResetEvent(false);

        /// <summary>
        /// Dictionary use to retrieve the original data source nodes
        /// using the search result nodes.
        /// </summary>
        private Dictionary<TreeNode, TreeNode> _SearchResultNodeToDataSourceNodeDict;

        /// <summary>
        /// Define the view types
        /// </summary>
        private enum ViewType
        {
            /// <summary>
            /// DisplayDataSource shows trvDataSource and DisplaySearchResult shows trvSearchResult;
            /// switchView turns each value into the Visible flags of the two trees.
            /// </summary>
            DisplayDataSource,
            DisplaySearchResult
        }

        #region Initialize methods.

        /// <summary>
        /// Default constructor of the form main window.
        /// </summary>
        public MainForm()
        {
            // Designer setup must run first, because every later step touches controls it creates.
            InitializeComponent();

            initializeTreeView();

            initializeListView();

            // The preview cache starts empty, and bkWorkerForPopulateDSTreeData_RunWorkerCompleted
            // reads an empty cache as "nothing previewed during the load".
            this._cachedViewHTML = new Dictionary<string, string>();

            // Setting Checked raises rdbtnDataSource_CheckedChanged. With no node selected, that
            // clears the list and preview, shows the data source tree and hides the search tree
            // lying over it.
            this.rdbtnDataSource.Checked = true;

            // Nothing is loaded yet, so every input is disabled; the menu is enabled again on the
            // next line so that a template can be opened.
            this.EnableAll(false);

            this.mainMenu.Enabled = true;
        }

        /// <summary>
        /// Initialize the data source detail list view.
        /// </summary>
        private void initializeListView()
        {
            this.lstvwMap.GridLines = true;
            this.lstvwMap.View = System.Windows.Forms.View.Details;
            this.lstvwMap.FullRowSelect = true;
            // Rows are kept sorted by the text of the first column, the data source internal name,
            // so insertion order does not decide row order.
            this.lstvwMap.Sorting = SortOrder.Ascending;
            this.lstvwMap.ShowItemToolTips = true;

            // The eight columns must stay in the same order as the sub items added in
            // createListViewItem, where Control is also last.
            this.lstvwMap.Columns.Add("Data Source").Width = 80;
            this.lstvwMap.Columns.Add("Path").Width = 255;
            this.lstvwMap.Columns.Add("Element Name").Width = 90;
            this.lstvwMap.Columns.Add("Element Type").Width = 90;
            this.lstvwMap.Columns.Add("Data Type").Width = 80;
            this.lstvwMap.Columns.Add("View Name").Width = 80;
            this.lstvwMap.Columns.Add("View Internal Name").Width = 110;

            this.lstvwMap.Columns.Add("Control").Width = 50;
        }

        /// <summary>
        /// Initialize the tree view that display the template data source.
        /// </summary>
        private void initializeTreeView()
        {
            // Both trees share one handler; trv_AfterSelect passes the sender on so
            // processNodeSelected knows which tree raised the event.
            this.trvDataSource.AfterSelect += new TreeViewEventHandler(trv_AfterSelect);
            this.trvSearchResult.AfterSelect += new TreeViewEventHandler(trv_AfterSelect);

            // Maps each search result copy to the data source node it was cloned from.
            // searchTreeNodeByName fills it and processNodeSelected reads it.
            this._SearchResultNodeToDataSourceNodeDict = new Dictionary<TreeNode, TreeNode>();
        }

        #endregion

        #region Clear methods.

        /// <summary>
        /// Clear viewer preview.
        /// </summary>
        private void clearViewPreview()
        {
            this.wbView.DocumentText = string.Empty;
        }

        /// <summary>
        /// Clear data source tree view.
        /// </summary>
        private void clearDataSourceTreeView()
        {
            this.trvDataSource.Nodes.Clear();
        }

        /// <summary>
        /// Clear search result.
        /// </summary>
        private void clearSearchResult()
        {
            this.trvSearchResult.Nodes.Clear();
        }

        /// <summary>
        /// Clear element meta data.
        /// </summary>
        private void clearMapListView()
        {
            this.lstvwMap.Items.Clear();
        }

        /// <summary>
        /// Clear the cached temporary data.
        /// </summary>
        private void clearCache()
        {
            // Cached HTML is keyed only by view internal name, so it must be emptied when another
            // template is opened. Otherwise an old view with the same internal name would be
            // shown.
            this._cachedViewHTML.Clear();
            this._SearchResultNodeToDataSourceNodeDict.Clear();
        }

        /// <summary>
        /// Clear all.
        /// </summary>
        private void clearAll()
        {
            this.clearDataSourceTreeView();

            this.clearMapListView();

            this.clearSearchResult();

            this.clearViewPreview();

            this.clearCache();

            this.cbCaseSensitive.Checked = false;

            this.tbSearchKeyword.Text = string.Empty;

            // Search stays off until the background load completes and EnableAll(true) runs.
            this.btnDataSourceSearch.Enabled = false;

            // Drops any leftover signal so that the first WaitOne of the next load waits for its
            // own node to be added.
            this.nodeAddedEvent.Reset();
        }

        #endregion

        #region Enable controls methods.

        /// <summary>
        /// Sets the enabled state of every input at once. EnableOperationControls toggles only the
        /// menu and search controls, which leaves the trees and list usable during a load.
        /// </summary>
        private void EnableAll(bool isEnabled)
        {
            this.mainMenu.Enabled = isEnabled;

            this.cbCaseSensitive.Enabled = isEnabled;

            this.rdbtnDataSource.Enabled = isEnabled;

            this.rdbtnSearchResult.Enabled = isEnabled;

            this.lstvwMap.Enabled = isEnabled;

            this.tbSearchKeyword.Enabled = isEnabled;

            this.trvDataSource.Enabled = isEnabled;

            this.trvSearchResult.Enabled = isEnabled;

            this.btnDataSourceSearch.Enabled = isEnabled;
        }

        /// <summary>
        /// Enable the controls that are for operations.
        /// </summary>
        /// <param name="isEnabled"></param>
        private void EnableOperationControls(bool isEnabled)
        {
            this.mainMenu.Enabled = isEnabled;
            this.btnDataSourceSearch.Enabled = isEnabled;
            this.cbCaseSensitive.Enabled = isEnabled;
            this.tbSearchKeyword.Enabled = isEnabled;
        }

        #endregion

        #region Cross-thread called methods.

        /// <summary>
        /// Signature used to re-enter the two node-adding methods on the UI thread through
        /// Control.Invoke.
        /// </summary>
        private delegate void AddTreeNodeCallBack(TreeNode node);

        /// <summary>
        /// Add the given node to the root node in the data source tree.
        /// This method solved the cross-thread issue.
        /// </summary>
        /// <param name="node">Node that is to be added in the data source tree.</param>
        private void addDataSourceTreeRootNode(TreeNode node)
        {
            // When called from the worker, Invoke runs this same method on the UI thread and
            // blocks until it returns, so the node is in the tree before the worker continues.
            if (this.trvDataSource.InvokeRequired)
            {
                AddTreeNodeCallBack invoker = new AddTreeNodeCallBack(addDataSourceTreeRootNode);
                this.Invoke(invoker, node);
            }
            else
            {
                this.trvDataSource.Nodes.Add(node);
                // Signals the worker waiting in populateTreeData. Because Invoke is synchronous,
                // the signal is already set when the worker reaches WaitOne, so that wait returns
                // at once.
                this.nodeAddedEvent.Set();
            }
        }

        /// <summary>
        /// Add the given node to the first node in the data source tree.
        /// This method solved the cross-thread issue.
        /// </summary>
        /// <param name="node">Node that is to be added in the data source tree.</param>
        private void addDataSourceTreeSubNode(TreeNode node)
        {
            if (this.trvDataSource.InvokeRequired)
            {
                AddTreeNodeCallBack invoker = new AddTreeNodeCallBack(addDataSourceTreeSubNode);
                this.Invoke(invoker, node);
            }
            else
            {
                // Relies on the root "Data Sources" node having been added first by
                // addDataSourceTreeRootNode; every data source node goes under it.
                this.trvDataSource.Nodes[0].Nodes.Add(node);
                this.nodeAddedEvent.Set();
            }
        }

        private delegate void ExpandTreeRootCallBack();

        /// <summary>
        /// Expand the first node control in the data source tree.
        /// This method solved the cross-thread issue.
        /// </summary>
        private void expandDataSourceTreeRoot()
        {
            if (this.trvDataSource.InvokeRequired)
            {
                ExpandTreeRootCallBack invoker = new ExpandTreeRootCallBack(expandDataSourceTreeRoot);
                this.Invoke(invoker);
            }
            else
            {
                // Expands only the root, so the data source nodes are visible while their elements
                // stay collapsed.
                this.trvDataSource.Nodes[0].Expand();
            }
        }

        private delegate void EnableButtonCallBack(bool isEnabled);

        /// <summary>
        /// Enable data source search button. This method solved the
        /// cross-thread issue.
        /// </summary>
        /// <param name="isEnabled"></param>
        private void enableDataSourceSearchButton(bool isEnabled)
        {
            // Same marshalling pattern as the node methods, applied to the search button's enabled
            // state.
            if (this.btnDataSourceSearch.InvokeRequired)
            {
                EnableButtonCallBack invoker = new EnableButtonCallBack(enableDataSourceSearchButton);
                this.Invoke(invoker, isEnabled);
            }
            else
            {
                this.btnDataSourceSearch.Enabled = isEnabled;
            }
        }

        private delegate void ShowErrorMessageCrossThreadCallBack(string message);

        /// <summary>
        /// Shows an error box from any thread. When it is invoked from the worker, the worker stays
        /// blocked until the user closes the box, so loading pauses at each error.
        /// </summary>
        private void showErrorMessageCrossThread(string message)
        {
            if (this.InvokeRequired)
            {
                ShowErrorMessageCrossThreadCallBack invoker = new ShowErrorMessageCrossThreadCallBack(showErrorMessageCrossThread);
                this.Invoke(invoker, message);
            }
            else
            {
                this.showErrorMessage(message);
            }
        }

        #endregion

        #region Utility methods.

        /// <summary>
        /// Populate tree data using the source file folder.
        /// </summary>
        /// <param name="sourceFileFolder"></param>
        private void populateTreeData(string sourceFileFolder)
        {
            // Construct the root node in the tree.
            TreeNode rootNode = new TreeNode("Data Sources");

            rootNode.ImageIndex = (int)ImageIndex.DataSources;
            rootNode.SelectedImageIndex = (int)ImageIndex.DataSources;

            // The root goes in first because addDataSourceTreeSubNode always adds under Nodes[0].
            this.addDataSourceTreeRootNode(rootNode);
            this.nodeAddedEvent.WaitOne();

            // Load sits outside the try blocks, so an exception from it ends DoWork and reaches
            // RunWorkerCompleted as e.Error.
            InfoPathFormApp app = InfoPathFormApp.Load(sourceFileFolder);

            List<DataSource> dss = null;
            // An IOException shows its own message and any other exception a generic one. Either
            // way dss stays null and the method returns, leaving only the root node and skipping
            // the expand.
            try
            {
                dss = app.GetDataSources();
            }
            catch (IOException ex)
            {
                this.showErrorMessageCrossThread(ex.Message);
            }
            catch (Exception)
            {
                this.showErrorMessageCrossThread("Failed to load data sources.");
            }

            if (dss == null)
            {
                return;
            }

            foreach (DataSource ds in dss)
            {
                // Construct the sub node tree.
                TreeNode dsNode = new TreeNode();
                // A data source with InternalName "ds1" and Name "Main" shows as "ds1 - (Main)";
                // with a null or empty Name it shows as "ds1". The node Name is the internal name,
                // which is what searchTreeNodeByName compares.
                dsNode.Text = string.IsNullOrEmpty(ds.Name) ? ds.InternalName : string.Format("{0} - ({1})", ds.InternalName, ds.Name);
                dsNode.Name = ds.InternalName;
                dsNode.Tag = ds;

                // A case-insensitive match on the name "Main" picks the main data source icon; any
                // other name gets the secondary one.
                dsNode.ImageIndex = (string.Compare(ds.Name, "Main", true) == 0)
                                        ? (int)ImageIndex.MainDataSource
                                        : (int)ImageIndex.SecondaryDataSource;
                dsNode.SelectedImageIndex = dsNode.ImageIndex;

                List<Element> elementList = null;
                try
                {
                    elementList = ds.GetAllElements();
                }
                catch (IOException ex)
                {
                    this.showErrorMessageCrossThread(ex.Message);
                }
                catch (Exception)
                {
                    this.showErrorMessageCrossThread("Failed to load data source elements.");
                }

                // A data source whose elements failed to load is left out of the tree, and the
                // loop moves on to the next one.
                if (elementList != null)
                {
                    // Holds the names of child elements placed by constructSubTree for this data
                    // source. A top-level element whose name is already in it is skipped, but
                    // top-level names themselves are never entered.
                    Hashtable ht = new Hashtable();

                    foreach (Element ele in elementList)
                    {
                        if (!ht.Contains(ele.Name))
                        {
                            TreeNode eleNode = new TreeNode();
                            eleNode.Text = ele.Name;
                            eleNode.Name = ele.Name;
                            eleNode.Tag = ele;

                            // A case-insensitive Type of "Group" picks the group icon; every other
                            // type uses the field icon.
                            eleNode.ImageIndex = (string.Compare(ele.Type, "Group", true) == 0)
                                                    ? (int)ImageIndex.ElementGroup
                                                    : (int)ImageIndex.ElementField;
                            eleNode.SelectedImageIndex = eleNode.ImageIndex;

                            // The whole subtree is built before the node is attached, so the UI
                            // thread receives one finished branch per data source.
                            constructSubTree(ele, ref eleNode, ref ht);

                            dsNode.Nodes.Add(eleNode);
                        }
                    }

                    // Reset before each add so that the WaitOne after it pairs with this node's
                    // Set and not with an older signal.
                    this.nodeAddedEvent.Reset();

                    addDataSourceTreeSubNode(dsNode);
                    this.nodeAddedEvent.WaitOne();
                }
            }

            // Runs after every data source that has elements has been added, and goes through
            // Invoke like the adds.
            this.expandDataSourceTreeRoot();
        }

        /// <summary>
        /// Construct sub tree using the given root element. 
        /// This method solved the cross-thread issue.
        /// </summary>
        /// <param name="rootElement"></param>
        /// <param name="rootTree"></param>
        /// <param name="AddedTreeTable"></param>
        private void constructSubTree(Element rootElement, ref TreeNode rootTree, ref Hashtable AddedTreeTable)
        {
            List<Element> subList = null;

            try
            {
                subList = rootElement.GetChildren();
            }
            catch (IOException ex)
            {
                this.showErrorMessageCrossThread(ex.Message);
            }
            catch (Exception)
            {
                this.showErrorMessageCrossThread("Failed to load child elements.");
            }

            // A failure loading children is reported and then treated like having no children, so
            // the branch stops here.
            if (subList == null)
            {
                return;
            }

            if (subList.Count == 0)
            {
                return;
            }

            foreach (Element subEle in subList)
            {
                TreeNode subTree = new TreeNode();
                subTree.Text = subEle.Name;
                subTree.Name = subEle.Name;
                subTree.Tag = subEle;

                // Group elements get the group icon and all others the field icon, as for
                // top-level elements.
                subTree.SelectedImageIndex = (string.Compare(subEle.Type, "Group", true) == 0)
                                                ? (int)ImageIndex.ElementGroup
                                                : (int)ImageIndex.ElementField;
                subTree.ImageIndex = subTree.SelectedImageIndex;

                // A child is attached only if its name is not yet in this data source's table, so
                // two children named "field1" anywhere in one data source give a single node. Only
                // the key is checked.
                if (!AddedTreeTable.Contains(subEle.Name))
                {
                    rootTree.Nodes.Add(subTree);

                    AddedTreeTable.Add(subEle.Name, string.Empty);
                }

                // Recursion runs even when the child was not attached. Its descendants are then
                // built under that detached node, and their names still enter the table, which
                // keeps them out of later branches too.
                constructSubTree(subEle, ref subTree, ref AddedTreeTable);
            }
        }

        /// <summary>
        /// Process the node selected event.
        /// </summary>
        /// <param name="treeView">The tree view.</param>
        /// <param name="selectedNode">The selected node in the tree view.</param>
        private void processNodeSelected(TreeView treeView, TreeNode selectedNode)
        {
            // The list and preview are cleared first, so a null node or a non-element node (the
            // root or a data source) leaves both empty.
            this.clearMapListView();
            this.clearViewPreview();

            if (selectedNode == null)
            {
                return;
            }

            // An exact type check, so only nodes tagged with Element itself produce rows; data
            // source nodes carry a DataSource tag.
            if ((selectedNode.Tag != null) && (selectedNode.Tag.GetType() == typeof(Element)))
            {
                Element ele = (Element)selectedNode.Tag;

                List<Model.Control> boundControls = null;
                try
                {
                    boundControls = ele.GetBoundControls();
                }
                catch (IOException ex)
                {
                    this.showErrorMessage(ex.Message);
                }
                catch (Exception)
                {
                    this.showErrorMessage("Failed to get the bound controls of the element");
                }

                // After a failed lookup the error box has already been shown. The method returns
                // early, which also skips the search result synchronisation below.
                if (boundControls == null)
                {
                    return;
                }

                // An element bound to no control still gets one row, with "N/A" in the control and
                // view columns. That row has no Tag, so selecting it leaves the preview empty.
                if (boundControls.Count == 0)
                {
                    DataGridSource currentItem = this.createDataGridSource(
                        ele.DataSource.InternalName,
                        "N/A",
                        ele.NameWithNamespacePrefix,
                        ele.Name,
                        ele.Type,
                        "N/A",
                        "N/A",
                        string.IsNullOrEmpty(ele.DataType) ? "N/A" : ele.DataType,
                        ele.FolderPath,
                        selectedNode.FullPath);
                    ListViewItem lvis = createListViewItem(
                        currentItem.DataSource,
                        currentItem.CurrentNodeFullPath,
                        currentItem.Control,
                        currentItem.ElementName,
                        currentItem.ElementType,
                        currentItem.DataType,
                        currentItem.ViewName,
                        currentItem.ViewInternalName);

                    this.lstvwMap.Items.Add(lvis);
                }
                else
                {
                    // One row per bound control. The row's Tag holds the DataGridSource, which
                    // lstvwMap_SelectedIndexChanged and wbView_DocumentCompleted read back to find
                    // the view file and the element to restyle.
                    foreach (Model.Control c in boundControls)
                    {
                        DataGridSource currentItem = this.createDataGridSource(
                        ele.DataSource.InternalName,
                        c.ID,
                        ele.NameWithNamespacePrefix,
                        ele.Name,
                        ele.Type,
                        c.ParentView.Name,
                        c.ParentView.InternalName,
                        string.IsNullOrEmpty(ele.DataType) ? "N/A" : ele.DataType,
                        ele.FolderPath,
                        selectedNode.FullPath);
                        ListViewItem lvis = createListViewItem(
                            currentItem.DataSource,
                            currentItem.CurrentNodeFullPath,
                            currentItem.Control,
                            currentItem.ElementName,
                            currentItem.ElementType,
                            currentItem.DataType,
                            currentItem.ViewName,
                            currentItem.ViewInternalName);

                        lvis.Tag = currentItem;

                        this.lstvwMap.Items.Add(lvis);
                    }
                }
            }

            // Setting SelectedNode on the data source tree raises AfterSelect there when the
            // selection changes. The list is then rebuilt from the source node, and its Path
            // column shows the full path under "Data Sources" instead of the copy's short path.
            if (treeView == this.trvSearchResult)
            {
                // Auto focus on the original node in the tree view when 
                // the view type is DisplaySearchResult.
                if (this._SearchResultNodeToDataSourceNodeDict.Keys.Contains(selectedNode))
                {
                    this.trvDataSource.SelectedNode = this._SearchResultNodeToDataSourceNodeDict[selectedNode];
                }
            }
        }

        /// <summary>
        /// Show the given message in an error message box.
        /// </summary>
        /// <param name="message"></param>
        private void showErrorMessage(string message)
        {
            // Passing the form as owner keeps the box modal to this window.
            MessageBox.Show(this, message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Creation method for creating ListViewItem.
        /// </summary>
        /// <param name="dataSourceName"></param>
        /// <param name="currentNodeFullPath"></param>
        /// <param name="ControlID"></param>
        /// <param name="ElementName"></param>
        /// <param name="ElementType"></param>
        /// <param name="DataType"></param>
        /// <param name="ViewName"></param>
        /// <param name="ViewInternalName"></param>
        /// <returns></returns>
        private ListViewItem createListViewItem(string dataSourceName,
                                                string currentNodeFullPath,
                                                string ControlID,
                                                string ElementName,
                                                string ElementType,
                                                string DataType,
                                                string ViewName,
                                                string ViewInternalName)
        {
            // The first column takes the data source name, and sub items follow in column order.
            // That is why ControlID is added last even though it is the third parameter.
            ListViewItem lvis = new ListViewItem(dataSourceName);
            lvis.SubItems.Add(currentNodeFullPath);
            lvis.SubItems.Add(ElementName);
            lvis.SubItems.Add(ElementType);
            lvis.SubItems.Add(DataType);
            lvis.SubItems.Add(ViewName);
            lvis.SubItems.Add(ViewInternalName);
            lvis.SubItems.Add(ControlID);

            return lvis;
        }

        /// <summary>
        /// Creation method for creating DataGridSource.
        /// </summary>
        /// <param name="dataSourceName"></param>
        /// <param name="ControlID"></param>
        /// <param name="ElementNameWithPrefix"></param>
        /// <param name="ElementName"></param>
        /// <param name="ElementType"></param>
        /// <param name="ViewName"></param>
        /// <param name="ViewInternalName"></param>
        /// <param name="DataType"></param>
        /// <param name="FolderPath"></param>
        /// <param name="CurrentNodeFullPath"></param>
        /// <returns></returns>
        private DataGridSource createDataGridSource(string dataSourceName,
                                                    string ControlID,
                                                    string ElementNameWithPrefix,
                                                    string ElementName,
                                                    string ElementType,
                                                    string ViewName,
                                                    string ViewInternalName,
                                                    string DataType,
                                                    string FolderPath,
                                                    string CurrentNodeFullPath)
        {
            DataGridSource currentItem = new DataGridSource();

            currentItem.DataSource = dataSourceName;
            currentItem.Control = ControlID;
            currentItem.ElementNameWithPrefix = ElementNameWithPrefix;
            currentItem.ElementName = ElementName;
            currentItem.ElementType = ElementType;
            currentItem.ViewName = ViewName;
            currentItem.ViewInternalName = ViewInternalName;
            currentItem.DataType = DataType;
            // FolderPath and ElementNameWithPrefix have no list column; they are carried along to
            // locate the view file and to match the bound element in the preview.
            currentItem.FolderPath = FolderPath;
            currentItem.CurrentNodeFullPath = CurrentNodeFullPath;

            return currentItem;
        }

        /// <summary>
        /// Search the sub nodes of the given tree node by name, recursively.
        /// Copies of the matching nodes are added to the found list.
        /// </summary>
        /// <param name="parentTreeNode"></param>
        /// <param name="treeNodeName"></param>
        private void searchTreeNodeByName(TreeNode parentTreeNode,
                                         string treeNodeName,
                                         bool isCaseSensitive,
                                         ref List<TreeNode> foundTreeNodeList)
        {
            // Searching starts below the given node, so the root itself is never tested. Data
            // source nodes, whose Name is the internal name, can match just like elements.
            TreeNodeCollection parentNodes = parentTreeNode.Nodes;

            foreach (TreeNode node in parentNodes)
            {
                if (StringHelper.BlurCompare(treeNodeName, node.Name, isCaseSensitive))
                {
                    // Clone copies the node with its whole subtree. Clearing the children leaves a
                    // single flat entry, so the results list matched nodes only.
                    TreeNode foundNode = (TreeNode)node.Clone();
                    foundNode.Nodes.Clear();

                    // Add a copy into the dictionary, in case we need to use it.
                    this._SearchResultNodeToDataSourceNodeDict.Add(foundNode, node);

                    foundTreeNodeList.Add(foundNode);
                }

                // Recursion runs whether or not the node matched, so matches inside matches are
                // found too, in depth-first order.
                searchTreeNodeByName(node, treeNodeName, isCaseSensitive, ref foundTreeNodeList);
            }
        }

        /// <summary>
        /// Switch view using view type.
        /// 
        /// Currently there are two view types. One is for displaying
        /// the regular data source tree. The other one is for displaying
        /// the search result.
        /// </summary>
        /// <param name="viewType"></param>
        private void switchView(ViewType viewType)
        {
            // The designer gives both trees the same position and size, so hiding one and showing
            // the other swaps what the user sees.
            switch (viewType)
            {
                case ViewType.DisplayDataSource:
                    this.trvDataSource.Visible = true;
                    this.trvSearchResult.Visible = false;
                    break;
                case ViewType.DisplaySearchResult:
                    this.trvDataSource.Visible = false;
                    this.trvSearchResult.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Search specific element using element name.
        /// </summary>
        /// <param name="elementName"></param>
        private void searchSpecificElement(string elementName)
        {
            // Old copies are dropped before new ones are made, so the dictionary only maps nodes
            // of the current result tree.
            this._SearchResultNodeToDataSourceNodeDict.Clear();

            bool isCaseSensitive = cbCaseSensitive.Checked;

            List<TreeNode> foundNodeList = new List<TreeNode>();

            // Needs the root node to exist; the search button is only enabled after a load has
            // finished.
            TreeNode rootNode = this.trvDataSource.Nodes[0];

            // Search the tree node by name.
            this.searchTreeNodeByName(rootNode, this.tbSearchKeyword.Text, isCaseSensitive, ref foundNodeList);

            // Clear old search result.
            this.clearSearchResult();

            // The copies become top-level nodes of the result tree, so each one's FullPath is just
            // its own text.
            foreach (TreeNode node in foundNodeList)
            {
                this.trvSearchResult.Nodes.Add(node);
            }

            // Clean the previous data source detail's list items.
            this.clearMapListView();

            // Select the search result radio button.
            this.rdbtnSearchResult.Checked = true;
        }

        /// <summary>
        /// Get all view processors for generating view HTML.
        /// </summary>
        /// <returns></returns>
        private List<IViewXSLProcessor> getViewProcessors()
        {
            // A new list is built on each call, in this order, and passed to
            // PreviewGenerateHelper.GenerateViewHTML.
            List<IViewXSLProcessor> viewProcList = new List<IViewXSLProcessor>();

            viewProcList.Add(new XSLChooseRemover());

            viewProcList.Add(new XSLIfTestProcessor());

            viewProcList.Add(new CommentElementRemover());

            viewProcList.Add(new SpanReplacer());

            viewProcList.Add(new XSLValueOfSelectProcessor());

            return viewProcList;
        }

        #endregion

        #region UI event handlers.

        private void trv_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.processNodeSelected((TreeView)sender, e.Node);
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Pressing Enter also triggers this, since the designer makes this button the form's
            // AcceptButton. The search reads the keyword from the text box.
            this.searchSpecificElement(this.tbSearchKeyword.Text);
        }

        private void lstvwMap_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clear the preview first.
            this.clearViewPreview();

            // Only the first selected row counts; with no selection the preview stays cleared.
            if (this.lstvwMap.SelectedItems.Count > 0)
            {
                ListViewItem lvis = this.lstvwMap.SelectedItems[0];

                // Rows without a Tag belong to elements with no bound control, which have no view
                // to show.
                if (lvis.Tag != null)
                {
                    string viewHTML = string.Empty;

                    DataGridSource dataSource = (DataGridSource)lvis.Tag;

                    // The cache key is the view internal name alone, so every control in the same
                    // view reuses one generated page until the next template is opened.
                    if (this._cachedViewHTML.Keys.Contains(dataSource.ViewInternalName))
                    {
                        viewHTML = this._cachedViewHTML[dataSource.ViewInternalName];
                    }
                    else
                    {
                        // For FolderPath "C:\t\x" and view "view1" this gives "C:\t\x\view1.xsl"
                        // and "C:\t\x\template.xml".
                        string viewPath = string.Format(@"{0}\{1}.xsl", dataSource.FolderPath, dataSource.ViewInternalName);
                        string templatePath = string.Format(@"{0}\template.xml", dataSource.FolderPath);

                        // Generate view HTML using viewer preview helper and cache it.
                        viewHTML = PreviewGenerateHelper.GenerateViewHTML(
                                viewPath,
                                templatePath,
                                this.getViewProcessors());

                        this._cachedViewHTML.Add(dataSource.ViewInternalName, viewHTML);
                    }

                    // Setting DocumentText loads the page asynchronously; wbView_DocumentCompleted
                    // then restyles the element for the selected row.
                    this.wbView.DocumentText = viewHTML;
                }
            }
        }

        private void rdbtnSearchResult_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged also fires when a button is unchecked, so work is done only for the
            // one just checked. The result tree's current selection is shown again before the tree
            // is made visible.
            if (this.rdbtnSearchResult.Checked)
            {
                this.processNodeSelected(this.trvSearchResult, this.trvSearchResult.SelectedNode);

                this.switchView(ViewType.DisplaySearchResult);
            }
        }

        private void rdbtnDataSource_CheckedChanged(object sender, EventArgs e)
        {
            if (this.rdbtnDataSource.Checked)
            {
                this.processNodeSelected(this.trvDataSource, this.trvDataSource.SelectedNode);

                this.switchView(ViewType.DisplayDataSource);

                // Moves keyboard focus to the tree that has just become visible.
                this.trvDataSource.Focus();
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void openSourceFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofDialog = new OpenFileDialog();
            ofDialog.Filter = "InfoPath files (*.xsn)|*.xsn";

            if (DialogResult.OK == ofDialog.ShowDialog())
            {
                // Everything is enabled, then cleared, then the menu and search controls are
                // disabled. During the load the user can browse nodes as they arrive but cannot
                // start another load or a search.
                this.EnableAll(true);

                this.clearAll();

                this.EnableOperationControls(false);

                // Mark the title text as initializing.
                this.Text += " - Initializing...";

                // Notice user that the program is initializing.
                this.wbView.DocumentText = this.initializingString;

                // Populate data in background work thread.
                this.bkWorkerForPopulateDSTreeData.RunWorkerAsync(this.extractInfoPathTemplate(ofDialog.FileName));
            }
        }

        private string extractInfoPathTemplate(string templatePath)
        {
            // Each open gets a new folder named from the current time, so earlier extractions stay
            // where they are.
            string sourceFolderPath = this.buildSourceFolderPath();
            Directory.CreateDirectory(sourceFolderPath);

            Extract extractor = new Extract();
            // CabLib's Extract unpacks the .xsn cabinet into the folder. This runs on the UI
            // thread before the worker starts, and the worker receives the folder path.
            extractor.ExtractFile(templatePath, sourceFolderPath);

            return sourceFolderPath;
        }

        private string buildSourceFolderPath()
        {
            string time = DateTime.Now.ToString();
            // Colons from the time string are replaced because Windows file names cannot contain
            // them.
            time = time.Replace(":", "_");

            // GetTempPath ends with a separator, so the folder sits directly in the temp directory
            // with a name starting "_InfoPathInsideViewer_".
            return Path.GetTempPath() + @"_InfoPathInsideViewer_" + time;
        }

        private void wbView_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Runs for every page load, including the cleared page and the notice pages; restyling
            // only happens while a list row is selected.
            if (this.lstvwMap.SelectedItems.Count > 0)
            {
                HtmlElement body = this.wbView.Document.Body;

                if (body.All.Count > 0)
                {
                    ListViewItem lvis = this.lstvwMap.SelectedItems[0];
                    DataGridSource dataSource = (DataGridSource)lvis.Tag;

                    foreach (HtmlElement ele in body.All)
                    {
                        string attri = string.Empty;
                        try
                        {
                            // An element whose attribute cannot be read is treated as having an
                            // empty binding.
                            attri = ele.GetAttribute("xd:binding");
                        }
                        catch
                        {
                        }

                        // Only the last step of the binding path is compared. For example,
                        // "my:group1/my:field1" becomes "my:field1", which must equal
                        // ElementNameWithPrefix ignoring case.
                        int pos = attri.LastIndexOf(@"/");

                        if (pos != -1)
                        {
                            attri = attri.Substring(pos + 1);
                        }

                        // Every matching element is restyled, not just the first one.
                        if (string.Compare(attri, dataSource.ElementNameWithPrefix, true) == 0)
                        {
                            // highlight its style
                            string highLightStyle = PreviewGenerateHelper.ProcessStyle(ele.Style);

                            ele.Style = null;

                            ele.Style = highLightStyle;

                            try
                            {
                                // An element that rejects focus with NotSupportedException hands
                                // focus to its parent; other failures are ignored so the loop
                                // carries on.
                                ele.Focus();
                            }
                            catch (NotSupportedException)
                            {
                                ele.Parent.Focus();
                            }
                            catch
                            {
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Menu handlers.

        private void lstvwMap_MouseClick(object sender, MouseEventArgs e)
        {
            // Both captured texts reset on every click. A left click therefore clears what the
            // last right click captured, and the copy items then do nothing.
            this._currentSelectItemText = string.Empty;
            this._currentSelectRowText = string.Empty;

            if (e.Button == MouseButtons.Right)
            {
                // The menu is shown before the hit test runs, but its items read the fields only
                // when clicked, by which time the texts are filled.
                this.lstViewMenu.Show(this.lstvwMap, e.Location);

                ListViewHitTestInfo listViewHitInfo = this.lstvwMap.HitTest(e.Location);

                // SubItem is null when the click falls outside any cell.
                if (listViewHitInfo.SubItem != null)
                {
                    this._currentSelectItemText = listViewHitInfo.SubItem.Text;
                }

                if (listViewHitInfo.Item != null)
                {
                    // Each cell is followed by a tab, the last one included, so cells "a" and "b"
                    // give the row text "a\tb\t".
                    foreach (ListViewItem.ListViewSubItem item in listViewHitInfo.Item.SubItems)
                    {
                        this._currentSelectRowText += item.Text + "\t";
                    }
                }
            }
        }

        private void lstViewCopy_Click(object sender, EventArgs e)
        {
            // Empty text is skipped because Clipboard.SetText throws on an empty string.
            if (!string.IsNullOrEmpty(this._currentSelectItemText))
            {
                Clipboard.SetText(this._currentSelectItemText);
            }
        }

        private void copyTheWholeRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same guard as the single-cell copy, applied to the tab-separated row text.
            if (!string.IsNullOrEmpty(this._currentSelectRowText))
            {
                Clipboard.SetText(this._currentSelectRowText);
            }
        }

        #endregion

        #region Background tasks.

        private void bkWorkerForPopulateDSTreeData_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread. The argument is the extraction folder, and every tree
            // change goes through the Invoke helpers.
            this.populateTreeData((string)e.Argument);
        }

        private void bkWorkerForPopulateDSTreeData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after the worker ends, whether it finished normally or threw,
            // and enables everything again, including search.
            this.EnableAll(true);

            // Removes the title suffix added when the load began.
            this.Text = this.Text.Replace(" - Initializing...", "");

            if (e.Error != null)
            {
                // An exception that escapes populateTreeData, such as one from
                // InfoPathFormApp.Load, arrives here rather than on the worker thread.
                this.showErrorMessage(e.Error.Message);
            }

            // If previewed, leave the preview area untouched.
            if (this._cachedViewHTML.Count == 0)
            {
                // The cache is emptied at each open, so a nonzero count means the user previewed a
                // view during the load; that preview is kept instead of the completion notice.
                this.wbView.DocumentText = this.initializedString;
            }
        }

        #endregion

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutForm about = new AboutForm();
            // Modal, so the main window waits until the about box closes.
            about.ShowDialog();
        }
    }
}
