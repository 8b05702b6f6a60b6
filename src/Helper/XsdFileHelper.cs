using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;

namespace InfoPathFormInsideViewer.Helper
{
    /// <summary>
    /// Reads one .xsd and compiles it, so that refs, qualified names and types resolve.
    /// </summary>
    public class XsdFileHelper
    {
        private XmlSchema _schema;

        public XsdFileHelper(TextReader xsdFileContent)
        {
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            _schema = schemaSet.Add(XmlSchema.Read(xsdFileContent, null));
            schemaSet.Compile();
        }

        /// <summary>
        /// Every element declaration, global and local, in document order, then every attribute
        /// declaration in the same way. Refs are left out.
        /// </summary>
        public List<XmlSchemaObject> GetAllElementsAndAttributes()
        {
            List<XmlSchemaObject> elements = new List<XmlSchemaObject>();
            List<XmlSchemaObject> attributes = new List<XmlSchemaObject>();
            collectDeclarations(_schema, elements, attributes);
            elements.AddRange(attributes);
            return elements;
        }

        /// <summary>
        /// The element declaration with the given local name, or null when there is none.
        /// </summary>
        public XmlSchemaObject GetSingleElementByName(string name)
        {
            return GetAllElementsAndAttributes().FirstOrDefault(obj => IsXmlObjectElement(obj) && ((XmlSchemaElement)obj).Name == name);
        }

        /// <summary>
        /// The elements of the content model of the element's type, refs as written, then the
        /// type's attributes. Empty for a simple type.
        /// </summary>
        public List<XmlSchemaObject> GetChildElementsAndAttributes(XmlSchemaElement element)
        {
            return childElementsAndAttributes(element);
        }

        private static List<XmlSchemaObject> childElementsAndAttributes(XmlSchemaElement element)
        {
            List<XmlSchemaObject> children = new List<XmlSchemaObject>();
            XmlSchemaComplexType complexType = element.ElementSchemaType as XmlSchemaComplexType;
            if (complexType != null)
            {
                collectParticleElements(complexType.ContentTypeParticle, children);
                children.AddRange(complexType.AttributeUses.Values.Cast<XmlSchemaObject>());
            }
            return children;
        }

        public static bool IsXmlObjectElement(XmlSchemaObject obj)
        {
            return obj is XmlSchemaElement;
        }

        public static bool IsXmlObjectAttribute(XmlSchemaObject obj)
        {
            return obj is XmlSchemaAttribute;
        }

        /// <summary>
        /// The name as the views' bindings write it: the prefix that the schema declares for the
        /// namespace, ":" and the name; the bare name when unqualified; "@" in front for an
        /// attribute. For example "my:field1" or "@my:field3".
        /// </summary>
        public static string GetElementNameWithNamespacePrefix(XmlSchemaObject obj)
        {
            XmlQualifiedName qualifiedName = IsXmlObjectElement(obj) ? ((XmlSchemaElement)obj).QualifiedName : ((XmlSchemaAttribute)obj).QualifiedName;
            string name = qualifiedName.Name;
            if (!string.IsNullOrEmpty(qualifiedName.Namespace))
            {
                for (XmlSchemaObject scope = obj; scope != null; scope = scope.Parent)
                {
                    XmlQualifiedName declaration = scope.Namespaces.ToArray().FirstOrDefault(ns => ns.Namespace == qualifiedName.Namespace && ns.Name != string.Empty);
                    if (declaration != null)
                    {
                        name = declaration.Name + ":" + name;
                        break;
                    }
                }
            }
            return IsXmlObjectAttribute(obj) ? "@" + name : name;
        }

        /// <summary>
        /// "Group" for an element whose type holds child elements, otherwise "Field".
        /// </summary>
        public static string GetElementAndAttributeType(XmlSchemaObject obj)
        {
            bool holdsChildElements = IsXmlObjectElement(obj) && childElementsAndAttributes((XmlSchemaElement)obj).Any(IsXmlObjectElement);
            return holdsChildElements ? "Group" : "Field";
        }

        /// <summary>
        /// The name of the declared type; for an inline simple type, the name of the type it
        /// derives from; empty when the content is only elements.
        /// </summary>
        public static string GetElementAndAttributeDataType(XmlSchemaObject obj)
        {
            XmlSchemaType type = IsXmlObjectElement(obj) ? ((XmlSchemaElement)obj).ElementSchemaType : (XmlSchemaType)((XmlSchemaAttribute)obj).AttributeSchemaType;
            while (type != null && type.Datatype != null && type.QualifiedName.IsEmpty)
            {
                type = type.BaseXmlSchemaType;
            }
            return (type == null || type.Datatype == null) ? string.Empty : type.QualifiedName.Name;
        }

        private static void collectDeclarations(XmlSchemaObject obj, List<XmlSchemaObject> elements, List<XmlSchemaObject> attributes)
        {
            XmlSchemaElement element = obj as XmlSchemaElement;
            XmlSchemaAttribute attribute = obj as XmlSchemaAttribute;
            if (element != null && element.RefName.IsEmpty)
            {
                elements.Add(element);
            }
            else if (attribute != null && attribute.RefName.IsEmpty)
            {
                attributes.Add(attribute);
            }

            foreach (XmlSchemaObject child in getSourceChildren(obj))
            {
                collectDeclarations(child, elements, attributes);
            }
        }

        /// <summary>
        /// The objects that the source schema writes directly inside the given one.
        /// </summary>
        private static IEnumerable<XmlSchemaObject> getSourceChildren(XmlSchemaObject obj)
        {
            List<XmlSchemaObject> children = new List<XmlSchemaObject>();
            if (obj is XmlSchema)
            {
                children.AddRange(((XmlSchema)obj).Items.Cast<XmlSchemaObject>());
            }
            else if (obj is XmlSchemaElement)
            {
                children.Add(((XmlSchemaElement)obj).SchemaType);
            }
            else if (obj is XmlSchemaComplexType)
            {
                XmlSchemaComplexType complexType = (XmlSchemaComplexType)obj;
                children.Add(complexType.ContentModel == null ? null : complexType.ContentModel.Content);
                children.Add(complexType.Particle);
                children.AddRange(complexType.Attributes.Cast<XmlSchemaObject>());
            }
            else if (obj is XmlSchemaComplexContentExtension)
            {
                children.Add(((XmlSchemaComplexContentExtension)obj).Particle);
                children.AddRange(((XmlSchemaComplexContentExtension)obj).Attributes.Cast<XmlSchemaObject>());
            }
            else if (obj is XmlSchemaComplexContentRestriction)
            {
                children.Add(((XmlSchemaComplexContentRestriction)obj).Particle);
                children.AddRange(((XmlSchemaComplexContentRestriction)obj).Attributes.Cast<XmlSchemaObject>());
            }
            else if (obj is XmlSchemaSimpleContentExtension)
            {
                children.AddRange(((XmlSchemaSimpleContentExtension)obj).Attributes.Cast<XmlSchemaObject>());
            }
            else if (obj is XmlSchemaSimpleContentRestriction)
            {
                children.AddRange(((XmlSchemaSimpleContentRestriction)obj).Attributes.Cast<XmlSchemaObject>());
            }
            else if (obj is XmlSchemaGroupBase)
            {
                children.AddRange(((XmlSchemaGroupBase)obj).Items.Cast<XmlSchemaObject>());
            }
            else if (obj is XmlSchemaGroup)
            {
                children.Add(((XmlSchemaGroup)obj).Particle);
            }
            else if (obj is XmlSchemaAttributeGroup)
            {
                children.AddRange(((XmlSchemaAttributeGroup)obj).Attributes.Cast<XmlSchemaObject>());
            }
            return children.Where(child => child != null);
        }

        /// <summary>
        /// Adds the elements of a compiled content model, through nested sequences, choices and
        /// groups.
        /// </summary>
        private static void collectParticleElements(XmlSchemaParticle particle, List<XmlSchemaObject> elements)
        {
            if (particle is XmlSchemaElement)
            {
                elements.Add(particle);
            }
            else if (particle is XmlSchemaGroupBase)
            {
                foreach (XmlSchemaParticle item in ((XmlSchemaGroupBase)particle).Items)
                {
                    collectParticleElements(item, elements);
                }
            }
            else if (particle is XmlSchemaGroupRef)
            {
                collectParticleElements(((XmlSchemaGroupRef)particle).Particle, elements);
            }
        }
    }
}
