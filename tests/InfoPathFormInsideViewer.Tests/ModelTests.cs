/*
 * xUnit tests of the model read from the sample template folder. They check view names and the
 * controls in each view, and the binding from a control to its data source element and back. They
 * also check that data sources and elements stay cached until ClearCache, that a folder with no
 * manifest fails with an IOException, and that node comments are written to a db XML file and read
 * back.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using InfoPathFormInsideViewer.Model;
using InfoPathFormInsideViewer.UIDataClass;
using Xunit;

namespace InfoPathFormInsideViewer.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test loads its own app from
        /// the shared sample folder.
        /// </summary>
        private readonly InfoPathFormApp _app = InfoPathFormApp.Load(SampleTemplate.FolderPath);

        /// <summary>
        /// Single throws unless exactly one view and one control match, which fails the calling
        /// test.
        /// </summary>
        private Control control(string viewInternalName, string controlID)
        {
            return _app.GetViews().Single(view => view.InternalName == viewInternalName).GetAllControls().Single(c => c.ID == controlID);
        }

        [Fact]
        public void Views_AreNamedFromTheManifestAndListTheirControls()
        {
            List<View> views = _app.GetViews();

            Assert.Equal(new[] { "Order Entry|view1", "Summary|view2" }, views.Select(view => view.Name + "|" + view.InternalName).OrderBy(text => text));
            // Assert.Equal compares sequences element by element, so this also fixes the order
            // GetAllControls returns.
            Assert.Equal(new[] { "CTRL1", "CTRL2", "CTRL3", "CTRL4", "CTRL5", "CTRL9" }, views.Single(view => view.InternalName == "view1").GetAllControls().Select(c => c.ID));
        }

        [Fact]
        public void AssociatedElement_IsTheMainDataSourceElementThatTheControlIsBoundTo()
        {
            // Attribute bindings keep the leading "@" and the namespace prefix in
            // NameWithNamespacePrefix.
            Element attribute = control("view1", "CTRL3").GetAssociatedElement();
            Assert.Equal("@my:orderCode", attribute.NameWithNamespacePrefix);
            Assert.Equal("Main", attribute.DataSource.Name);

            Element nested = control("view2", "CTRL12").GetAssociatedElement();
            Assert.Equal("priority", nested.Name);
            // GetBoundControls is the reverse of GetAssociatedElement, leading from the element
            // back to CTRL12.
            Assert.Equal("CTRL12", nested.GetBoundControls().Single().ID);
        }

        [Fact]
        public void AssociatedElement_IsNullForAControlThatNoBindingNames()
        {
            Assert.Null(control("view1", "CTRL9").GetAssociatedElement());
        }

        [Fact]
        public void ClearCache_MakesTheNextCallReadTheFolderAgain()
        {
            // The test deletes a file, so it works on a copy rather than on the shared sample
            // folder.
            string folderPath = SampleTemplate.CopyToNewFolder();
            InfoPathFormApp app = InfoPathFormApp.Load(folderPath);
            List<DataSource> dataSources = app.GetDataSources();
            DataSource main = dataSources.Single(ds => ds.Name == "Main");
            List<Element> elements = main.GetAllElements();

            // The returned lists must be the same instances after the delete, which shows nothing
            // is read from disk again.
            File.Delete(Path.Combine(folderPath, "Codes.xsd"));
            Assert.Same(dataSources, app.GetDataSources());
            Assert.Same(elements, main.GetAllElements());

            app.ClearCache();
            main.ClearCache();
            // After both caches are cleared, the data sources are built again from the changed
            // folder and compared by sorted InternalName.
            Assert.Equal(new[] { "myschema", "Products" }, app.GetDataSources().Select(ds => ds.InternalName).OrderBy(name => name));
            Assert.NotSame(elements, main.GetAllElements());
        }

        [Fact]
        public void GetDataSources_OfAFolderWithoutManifestThrowsIOException()
        {
            // A new, empty folder with a unique name, so it has no manifest.
            string folderPath = Path.Combine(Path.GetTempPath(), System.Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folderPath);

            // ThrowsAny also accepts subclasses of IOException, such as FileNotFoundException.
            Assert.ThrowsAny<IOException>(() => InfoPathFormApp.Load(folderPath).GetDataSources());
        }

        [Fact]
        public void NodeComments_AreSavedIntoTheDbFileAndLoadedBack()
        {
            string dbFilePath = Path.GetTempFileName();
            // The db file starts with an empty forms root.
            File.WriteAllText(dbFilePath, "<forms/>");
            string customerPath = @"Data Sources\myschema - (Main)\myFields\customerName";
            string notesPath = @"Data Sources\myschema - (Main)\myFields\notes";

            NodeComment comments = NodeComment.Load(dbFilePath, @"C:\Forms\Order");
            // The angle brackets test escaping, and the second SetComment and Save must overwrite
            // this value.
            comments.SetComment(customerPath, "Who <orders>");
            comments.Save();
            comments.SetComment(customerPath, "Who orders & pays");
            comments.SetComment(notesPath, "Free text");
            comments.Save();

            // The form path is reloaded in a different case, so the lookup must ignore case.
            NodeComment reloaded = NodeComment.Load(dbFilePath, @"c:\forms\order");
            Assert.Equal("Who orders & pays", reloaded.GetComment(customerPath));
            Assert.Equal("Free text", reloaded.GetComment(notesPath));
            // An unknown path gives an empty string, not null.
            Assert.Equal(string.Empty, reloaded.GetComment("unknown"));
            // Two saves must leave a single form element, named after the last segment of the form
            // path.
            Assert.Equal("Order", XDocument.Load(dbFilePath).Root.Elements("form").Single().Attribute("name").Value);
        }
    }
}
