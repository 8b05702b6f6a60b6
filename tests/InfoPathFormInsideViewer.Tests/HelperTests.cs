/*
 * Checks the schema helper and the three view XSL processors against small inline inputs. A single
 * schema covers a top-level group, a choice that holds both a ref and a group ref, an inline
 * simple type, simple content with an attribute, and a qualified target namespace.
 */
using System.IO;
using System.Linq;
using System.Xml.Schema;
using InfoPathFormInsideViewer.Helper;
using InfoPathFormInsideViewer.Helper.Processor;
using Xunit;

namespace InfoPathFormInsideViewer.Tests
{
    public class HelperTests
    {
        private const string Schema = @"<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' xmlns:t='urn:t' targetNamespace='urn:t' elementFormDefault='qualified'>
  <xs:group name='extra'><xs:sequence><xs:element name='count' type='xs:int'/></xs:sequence></xs:group>
  <xs:element name='root'>
    <xs:complexType>
      <xs:sequence>
        <xs:element name='due'><xs:simpleType><xs:restriction base='xs:date'/></xs:simpleType></xs:element>
        <xs:choice><xs:element ref='t:amount'/><xs:group ref='t:extra'/></xs:choice>
      </xs:sequence>
      <xs:attribute name='done' type='xs:boolean'/>
    </xs:complexType>
  </xs:element>
  <xs:element name='amount'>
    <xs:complexType><xs:simpleContent><xs:extension base='xs:decimal'><xs:attribute name='unit' type='xs:string'/></xs:extension></xs:simpleContent></xs:complexType>
  </xs:element>
</xs:schema>";

        /// <summary>
        /// xUnit creates a new class instance for each test, so each test reads and compiles the
        /// schema anew.
        /// </summary>
        private readonly XsdFileHelper _helper = new XsdFileHelper(new StringReader(Schema));

        private XmlSchemaElement element(string name)
        {
            // The cast expects the named element to exist; GetSingleElementByName returns null for
            // a missing name.
            return (XmlSchemaElement)_helper.GetSingleElementByName(name);
        }

        [Fact]
        public void XsdFileHelper_ListsDeclarationsInDocumentOrderThenAttributes()
        {
            // The group's "count" comes first because the group is the schema's first item. The
            // ref to amount is left out. The attributes come last. The "t:" prefix is removed to
            // compare plain names.
            Assert.Equal(
                new[] { "count", "root", "due", "amount", "@done", "@unit" },
                _helper.GetAllElementsAndAttributes().Select(obj => XsdFileHelper.GetElementNameWithNamespacePrefix(obj).Replace("t:", "")));
            Assert.Null(_helper.GetSingleElementByName("missing"));
        }

        [Fact]
        public void XsdFileHelper_ChildrenFollowChoicesAndGroupsThenAttributes()
        {
            // The ref is kept as written, and the group ref is expanded to "count". "@done" has no
            // prefix because attributes are unqualified by default.
            Assert.Equal(
                new[] { "t:due", "t:amount", "t:count", "@done" },
                _helper.GetChildElementsAndAttributes(element("root")).Select(XsdFileHelper.GetElementNameWithNamespacePrefix));
            // Simple content gives no child elements, only the extension's attribute.
            Assert.Equal(new[] { "@unit" }, _helper.GetChildElementsAndAttributes(element("amount")).Select(XsdFileHelper.GetElementNameWithNamespacePrefix));
            Assert.Empty(_helper.GetChildElementsAndAttributes(element("due")));
        }

        [Fact]
        public void XsdFileHelper_TypeIsGroupOnlyWithChildElementsAndDataTypeFollowsTheBaseType()
        {
            Assert.Equal(new[] { "Group", "Field", "Field" }, new[] { "root", "amount", "due" }.Select(name => XsdFileHelper.GetElementAndAttributeType(element(name))));
            // root has element-only content, so its data type is empty. amount and due have
            // anonymous types and are traced to their bases, decimal and date. count names xs:int
            // directly.
            Assert.Equal(new[] { "", "decimal", "date", "int" }, new[] { "root", "amount", "due", "count" }.Select(name => XsdFileHelper.GetElementAndAttributeDataType(element(name))));
            // The first attribute in the list is "done".
            Assert.Equal("boolean", XsdFileHelper.GetElementAndAttributeDataType(_helper.GetAllElementsAndAttributes().First(XsdFileHelper.IsXmlObjectAttribute)));
        }

        [Fact]
        public void XSLChooseRemover_RemovesNestedChoosesWithTheirContent()
        {
            // The inner choose raises the depth to 2, so the outer one is removed only at its own
            // close tag. Then the search resumes at the same index and finds the second choose.
            Assert.Equal(
                "<a/><b/><c/>",
                new XSLChooseRemover().Process("<a/><xsl:choose><xsl:when test=\"x\"><xsl:choose><xsl:otherwise/></xsl:choose></xsl:when></xsl:choose><b/><xsl:choose><xsl:when test=\"y\"/></xsl:choose><c/>"));
        }

        [Fact]
        public void XSLIfTestProcessor_ReplacesOnlyTestsThatCallGetDOM()
        {
            // The test value uses "&quot;" rather than a literal quote, so the closing quote that
            // is found is the attribute's own.
            Assert.Equal(
                "<xsl:if test=\"a\"/><xsl:if test=\"true()\"/><xsl:if test=\"b\"/>",
                new XSLIfTestProcessor().Process("<xsl:if test=\"a\"/><xsl:if test=\"xdXDocument:GetDOM(&quot;x&quot;)/y\"/><xsl:if test=\"b\"/>"));
        }

        [Fact]
        public void CommentElementRemover_RemovesEveryComment()
        {
            // The "<two>" inside the second comment goes with that comment.
            Assert.Equal("<a/><b/>", new CommentElementRemover().Process("<!-- one --><a/><!--<two>--><b/>"));
        }
    }
}
