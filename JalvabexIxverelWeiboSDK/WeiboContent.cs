/*
 * Holds what is sent when posting a weibo: its text, files keyed by form field name, and extra
 * form parameters. UploadFile and Parameter can't be changed after construction, while
 * WeiboContent's properties, the Files dictionary and the parameter list can be changed by anyone
 * who holds them.
 */
using System.Collections.Generic;
using System.IO;

namespace Jalvabex.Ixverel.Weibo.SDK
{
    /// <summary>
    /// 要发送的微博：文字，上传的文件，以及上传时的表单参数
    /// </summary>
    public class WeiboContent
    {
        private string status;
        /// <summary>
        /// 微博内容
        /// </summary>
        public string Status
        {
            get { return status; }
            set { status = value; }
        }

        /// <summary>
        /// Stays null unless set; a text-only weibo, as the tests post, leaves both Files and
        /// Parameters null.
        /// </summary>
        private Files files;
        /// <summary>
        /// 上传的文件，按表单字段名
        /// </summary>
        public Files Files
        {
            get { return files; }
            set { files = value; }
        }

        private List<Parameter> parameters;
        /// <summary>
        /// 上传时的表单参数
        /// </summary>
        public List<Parameter> Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }
    }

    /// <summary>
    /// 表单字段名到上传文件的集合
    /// </summary>
    public class Files : Dictionary<string, UploadFile>
    {
    }

    /// <summary>
    /// 上传文件：文件名和内容
    /// </summary>
    public class UploadFile
    {
        public UploadFile(string fileName, Stream stream)
        {
            this.fileName = fileName;
            // Only the reference is stored; nothing here reads, rewinds or disposes the stream.
            this.stream = stream;
        }

        private string fileName;

        public string FileName
        {
            get { return fileName; }
        }

        private Stream stream;

        public Stream Stream
        {
            get { return stream; }
        }
    }

    /// <summary>
    /// 表单参数
    /// </summary>
    public class Parameter
    {
        public Parameter(string name, string value)
        {
            this.name = name;
            // Name and value are kept as given, with no escaping and no null check.
            this.value = value;
        }

        private string name;

        public string Name
        {
            get { return name; }
        }

        private string value;

        public string Value
        {
            get { return value; }
        }
    }
}
