/*
 * Keeps per-node comments for one form in an XML database file: Load reads the file, finds the
 * form element whose sourceFolderPath matches the folder ignoring case, and fills a dictionary
 * from its nodeComment children keyed by path. GetComment and SetComment work only on that
 * dictionary; Save merges it back into the document and writes the file. Protected virtual hooks
 * let subclasses change loading, saving and editing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Web;

namespace InfoPathFormInsideViewer.UIDataClass
{
    public class NodeComment
    {
        #region Protected Fields

        protected XDocument _dbDoc;

        #endregion

        #region Private Fields

        private string _dbFilePath;
        protected string _souceFolderPath;
        private Dictionary<String, String> _commentDict;
        private Boolean _isNewForm;

        #endregion

        #region Constructor

        protected NodeComment() { }
        #endregion

        #region Public Methods

        /// <summary>
        /// Load from db xml file
        /// </summary>
        /// <param name="dbFilePath">db 文件目录</param>
        public static NodeComment Load(String dbFilePath, String sourceFolderPath)
        {
            NodeComment nodeComment = new NodeComment();
            nodeComment._dbFilePath = dbFilePath;
            nodeComment._souceFolderPath = sourceFolderPath;
            // LoadDB must run before LoadComments, which reads _dbDoc.
            nodeComment.LoadDB(dbFilePath);
            nodeComment.LoadComments(sourceFolderPath);
            return nodeComment;
        }

       

        /// <summary>
        /// Save as the db xml file
        /// </summary>
        public void Save()
        {

            // Only the first Save for a form not yet in the file appends its form element; the
            // name is the text after the last backslash, e.g. C:\Forms\Expense gives Expense, or
            // the whole path if there is none. Clearing the flag stops later saves from adding a
            // duplicate.
            if (_isNewForm)
            {
                //new form
                var node = _dbDoc.Elements().First();
                //增加一个form
                node.Add(new XElement("form",
                                      new XAttribute("name", _souceFolderPath.Substring(_souceFolderPath.LastIndexOf("\\") + 1)),
                                      new XAttribute("createdTime", DateTime.Now.ToString()),
                                      new XAttribute("sourceFolderPath", _souceFolderPath),
                                      new XElement("nodeComments")));
                _isNewForm = false;
            }
            //找到相关信息


            var forms = _dbDoc.Elements().First().Elements("form").Where(c => String.Compare(c.Attribute("sourceFolderPath").Value, _souceFolderPath, true) == 0);

            if (forms == null || forms.Count() == 0)
                return;


            // Each entry is written HTML-encoded, updating the nodeComment with the same path or
            // appending one; elements whose path is not in the dictionary stay as they are. Paths
            // match case-sensitively here, unlike the form lookup.
            var paths = _commentDict.Keys;
            var root = forms.First().Element("nodeComments");
            var nodeComments = root.Elements();

            foreach (var path in paths)
            {
                String comment = _commentDict[path];
                //html 编码
                comment = HttpUtility.HtmlEncode(comment);
                var nodeComment = nodeComments.Where(c => c.Attribute("path").Value == path);
                if (nodeComment != null && nodeComment.Count() > 0)
                {
                    nodeComment.First().SetValue(comment);
                }
                else
                {
                    root.Add(new XElement("nodeComment", new XAttribute("path", path), comment));
                }
            }
            saveComment();
        }


        public String GetComment(string path)
        {
            // A path with no comment yields an empty string, not null.
            if (_commentDict.Keys.Contains(path))
            {
                return _commentDict[path];
            }
            else
            {
                return string.Empty;
            }
        }

        public void SetComment(string path, string comment)
        {
            // Goes through the virtual setComment or addComment; edits stay in memory until Save.
            if (_commentDict.Keys.Contains(path))
            {
                setComment(path, comment);
            }
            else
            {
                addComment(path, comment);
            }
        }
        #endregion

        #region private methods

        protected void LoadComments(String sourceFolderPath)
        {
            _commentDict = new Dictionary<string, string>();
            var forms = _dbDoc.Elements().First().Elements("form").Where(c => String.Compare(c.Attribute("sourceFolderPath").Value, sourceFolderPath, true) == 0);

            if (forms == null || forms.Count() == 0)
            {
                // No matching form: the dictionary stays empty and Save will create the form
                // element.
                _isNewForm = true; //表明字典中不存在 表单对应的信息
                return;
            }
            var nodeComments = forms.First().Element("nodeComments").Elements();
            foreach (XElement comment in nodeComments)
            {
                var path = comment.Attribute("path").Value;
                var cmt = HttpUtility.HtmlDecode(comment.Value);
                // A file with two nodeComment elements sharing a path makes Add throw
                // ArgumentException.
                _commentDict.Add(path, cmt);
            }
        }
        protected virtual void saveComment()
        {
            _dbDoc.Save(_dbFilePath);
        }
        protected virtual void setComment(String path, String comment)
        {
            _commentDict[path] = comment;
        }
        protected virtual void addComment(String path, String comment)
        {
            _commentDict.Add(path, comment);
        }

        /// <summary>
        /// Load from db xml file
        /// </summary>
        /// <param name="dbFilePath"></param>
        protected virtual void LoadDB(string dbFilePath)
        {
            _dbDoc = XDocument.Load(dbFilePath);
        }
        #endregion
    }
}
