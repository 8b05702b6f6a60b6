/*
 * Base for model objects that load related data lazily from an IInfoPathFormService: subclasses
 * call validateService before using _service, keep results in their own cache fields, and discard
 * those in ClearCache overrides so the next access asks the service again.
 */
using System;
using InfoPathFormInsideViewer.Service;

namespace InfoPathFormInsideViewer.Model
{
    public class ObjectBase
    {
        protected IInfoPathFormService _service;

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        protected string _folderPath = String.Empty;

        protected ObjectBase()
        { }

        /// <summary>
        /// the service which provides data for this element
        /// </summary>
        public IInfoPathFormService Service
        {
            get
            {
                return _service;
            }
            set
            {
                _service = value;
            }
        }

        public string FolderPath
        {
            get
            {
                return _folderPath;
            }
            set
            {
                _folderPath = value;
            }
        }

        /// <summary>
        /// 验证服务是否已经设置
        /// </summary>
        protected void validateService()
        {
            // With no service assigned, every lazy lookup throws MemberAccessException before it
            // touches _service.
            if (_service == null)
            {
                throw new System.MemberAccessException("The service is null.");
            }
        }


        /// <summary>
        /// 清除缓存 重新载入  比如文件重新分析了  仅供 Command
        /// </summary>
        public virtual void ClearCache()
        {
        }
    }
}
