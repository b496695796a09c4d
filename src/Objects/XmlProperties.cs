/*
 * Stores a student's extended properties as UTF-8 bytes of an XML document rooted at
 * StudentProperties, where each named child element holds one object written by XmlSerializer.
 * GetObject and SetObject read and replace such a child, parsing the bytes into an XmlDocument on
 * every call, and SetObject writes the whole document back into Xml. Marks live under the
 * StudentMarks child: Years reads and caches them, and SetMarks merges new marks into them by
 * study year, then by Ou, then by subject, mark type and parallel, before saving. GetXmlString
 * returns the raw inner XML at any path under the root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;
using Contracts.Attributes;
using Contracts.DTO.MigrationMessages.Xml;

namespace DB.Objects
{
    [RussianNames("Расширенные свойства ученика",
                  "Расширенные свойства ученика, например, оценки (в формате XML)")]
    public class XmlProperties : VersionedStuderObject
    {
        #region Properties
        /// <summary>
        /// Seed for Xml when SetObject finds none: just the root element, so new children can be
        /// appended to it.
        /// </summary>
        private const string emptyXmlString = "<StudentProperties>\r\n</StudentProperties>";
        #region Xml

        /// <summary>
        /// UTF-8 bytes of the whole document. A null value means no properties, in which case
        /// GetObject returns null and GetXmlString returns an empty string.
        /// </summary>
        [RussianNames("xml", "")]
        public virtual byte[] Xml { get; set; }

        private List<StudentXmlMarkYear> years;
        /// <summary>
        /// Parsed on first read and cached. The cache is cleared when SetMarks writes new Xml,
        /// so later reads parse the stored Xml again. Null when there is no Xml or no StudentMarks
        /// node.
        /// </summary>
        public virtual List<StudentXmlMarkYear> Years
        {
            get
            {
                if (years == null)
                {
                    // Deserialize errors from GetObject are not caught, so malformed marks XML
                    // surfaces as an exception on the first read.
                    var wrapper = (StudentXmlMarkWrapper)GetObject("StudentMarks", typeof(StudentXmlMarkWrapper));
                    if (wrapper != null)
                    {
                        // A null result is not cached, so every read retries the parse for as long
                        // as there are no marks.
                        years = wrapper.Years;
                    }
                }
                return years;
            }
        }
        #endregion
        #endregion

        #region Public methods
        /// <summary>
        /// Traced merge: a stored year 5 with Ou 12 holds Math/type A/parallel 9 = 4, and the
        /// incoming year 5, Ou 12 brings Math/A/9 = 5 and Physics/A/9 = 3. The result is Math 5,
        /// with Physics 3 appended. An incoming year with no match is added whole, by reference.
        /// </summary>
        public virtual bool SetMarks(IList<StudentXmlMarkYear> studentXmlMarkList)
        {
            // Copies the list, but the year objects inside are the cached ones; the cache is
            // cleared below, once the merged marks are written.
            var markYears = Years != null ? new List<StudentXmlMarkYear>(Years) :
                              new List<StudentXmlMarkYear>();
            foreach (var studentXmlMarkYear in studentXmlMarkList)
            {
                var finded = false;
                foreach (var markYear in markYears)
                {
                    // Because of the break, only the first stored year with a matching
                    // StudyYearNumber is merged into.
                    if (markYear.StudyYearNumber == studentXmlMarkYear.StudyYearNumber)
                    {
                        UpdateMarksOu(markYear, studentXmlMarkYear);
                        finded = true;
                        break;
                    }
                }
                if (!finded)
                {
                    // The year is added to markYears itself, so a later incoming year with the
                    // same number merges into this object.
                    markYears.Add(studentXmlMarkYear);
                }
            }

            var wrapper = new StudentXmlMarkWrapper
                              {
                                  Years = markYears
                              };
            var result = SetObject("StudentMarks", wrapper);
            // Cleared whatever SetObject returned, so the next Years read reflects whatever Xml
            // now holds.
            years = null;
            return result;
        }
        #endregion

        #region Private methods
        #region GetObject, SetObject
        /// <summary>
        /// Unlike SetMarks, there is no break here: an incoming Ou is merged into every stored Ou
        /// that compares equal with ==, and it is appended only when none matches.
        /// </summary>
        private static void UpdateMarksOu(StudentXmlMarkYear oldYear, StudentXmlMarkYear newYear)
        {
            foreach (var student in newYear.OUs)
            {
                bool finded = false;
                foreach (var oldOu in oldYear.OUs)
                {
                    if (student.Ou == oldOu.Ou)
                    {
                        UpdateMarks(oldOu, student);
                        finded = true;
                    }
                }
                if (!finded)
                {
                    oldYear.OUs.Add(student);
                }
            }
        }

        /// <summary>
        /// A mark matches when Subject, StandartMarkType and Parallel are all equal. Only its Mark
        /// value is overwritten, and every matching stored mark receives it. Unmatched incoming
        /// marks are appended by reference.
        /// </summary>
        private static void UpdateMarks(StudentXmlMarkOu oldOu, StudentXmlMarkOu newOu)
        {
            bool finded;
            foreach (var mark in newOu.Marks)
            {
                finded = false;
                foreach (var oldMark in oldOu.Marks)
                {
                    if (mark.Subject == oldMark.Subject && oldMark.StandartMarkType == mark.StandartMarkType && oldMark.Parallel == mark.Parallel)
                    {
                        oldMark.Mark = mark.Mark;
                        finded = true;
                    }
                }
                if (!finded)
                {
                    oldOu.Marks.Add(mark);
                }
            }
        }

        /// <summary>
        /// метод получает XmlDocument из строки с помощью StringReader
        /// </summary>
        /// <param name="xmlString">строка с декларированным xml'ем</param>
        /// <returns>XmlDocument</returns>
        private static XmlDocument ReadXmlDocumentFromString(string xmlString)
        {
            var sr = new StringReader(xmlString);
            var document = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the stored XML are not
            // fetched during loading.
            document.XmlResolver = null;
            try
            {
                document.Load(sr);
            }
            catch (XmlException)
            {
                // Malformed XML is not rethrown: the caller receives the document as Load left it,
                // and the later path lookup decides the outcome.
                return document;
            }
            finally
            {
                sr.Close();
            }
            return document;
        }

        /// <summary>
        /// метод парсит xml в объект, заданного типа
        /// </summary>
        /// <param name="nodeName">наименование узла, сериализуемого в объект дата мембера</param>
        /// <param name="objectType">тип объекта дата мембера</param>
        /// <returns></returns>
        private object GetObject(string nodeName, Type objectType)
        {
            object data = null;
            if (Xml != null)
            {
                var document = ReadXmlDocumentFromString(Encoding.UTF8.GetString(Xml));
                if (document != null)
                {
                    XmlNode dataMemberNode;
                    // nodeName is appended to an absolute XPath, so it may itself be a deeper
                    // path. An invalid expression makes the method return null.
                    string path = "/StudentProperties/" + nodeName;
                    try
                    {
                        dataMemberNode = document.SelectSingleNode(path);
                    }
                    catch (XPathException)
                    {
                        return null;
                    }
                    if (dataMemberNode == null)
                    {
                        return null;
                    }

                    // Only the node's inner XML is deserialized, so the child must contain exactly
                    // the serialized root element of objectType, as SetObject writes it.
                    // Serializer exceptions propagate to the caller.
                    var sr = new StringReader(dataMemberNode.InnerXml);
                    var xs = new XmlSerializer(objectType);
                    data = xs.Deserialize(sr);
                    sr.Close();
                }
            }
            return data;
        }

        /// <summary>
        /// метод сохраняет объект parseType-типа в качестве значения узла nodeName 
        /// </summary>
        /// <param name="nodeName">наименование узла</param>
        /// <param name="wrapper">объект, который необходимо сохранить</param>
        /// <returns></returns>
        private bool SetObject(string nodeName, object wrapper)
        {
            if (wrapper != null)
            {
                if (Xml == null)
                {
                    // Seeding happens before any later step can fail, so a false result can still
                    // leave Xml holding the empty root.
                    Xml = Encoding.UTF8.GetBytes(emptyXmlString);
                }

                var document = ReadXmlDocumentFromString(Encoding.UTF8.GetString(Xml));
                if (document != null)
                {
                    XmlNode dataMemberNode;
                    string path = "/StudentProperties/" + nodeName;
                    try
                    {
                        dataMemberNode = document.SelectSingleNode(path);
                    }
                    catch (XPathException)
                    {
                        return false;
                    }
                    if (dataMemberNode == null)
                    {
                        // The stored XML must have a StudentProperties root element. The new child
                        // is appended to it with no namespace.
                        XmlNode node = document.SelectSingleNode("/StudentProperties");
                        dataMemberNode = document.CreateNode(XmlNodeType.Element, nodeName, "");
                        node.AppendChild(dataMemberNode);
                    }
                    var stringBuilder = new StringBuilder();
                    var sw = new StringWriter(stringBuilder);
                    var xmlSerializer = new XmlSerializer(wrapper.GetType());
                    var nms = new XmlSerializerNamespaces();
                    // An empty prefix-to-namespace mapping keeps the serializer from adding
                    // xmlns:xsi and xmlns:xsd attributes to the stored element.
                    nms.Add(string.Empty, string.Empty);
                    try
                    {
                        xmlSerializer.Serialize(sw, wrapper, nms);
                    }
                    catch (XmlException)
                    {
                        return false;
                    }
                    finally
                    {
                        sw.Close();
                    }
                    // The declaration is stripped because the text is assigned to InnerXml below,
                    // which takes element content and rejects an XML declaration.
                    string s = stringBuilder.ToString();
                    //удаляем строку с Xml декларацией
                    int i = s.IndexOf("<?xml");
                    // Drops everything up to the first line break, which ends the declaration line
                    // when the serializer emits one.
                    if (i > -1)
                        s = s.Substring(s.IndexOf('\n') + 1);
                    // Replaces the child's whole content, so anything previously stored under
                    // nodeName is discarded rather than merged.
                    dataMemberNode.InnerXml = s;
                    stringBuilder = new StringBuilder();
                    sw = new StringWriter(stringBuilder);
                    try
                    {
                        document.Save(sw);
                    }
                    catch (XmlException)
                    {
                        return false;
                    }
                    finally
                    {
                        sw.Close();
                    }
                    // On success, Xml changes only here. Every earlier false return leaves it
                    // unchanged, apart from the seeding above.
                    Xml = Encoding.UTF8.GetBytes(stringBuilder.ToString());
                    return true;
                }
            }
            return false;
        }
        #endregion

        /// <summary>
        /// path is relative to the root. A null Xml, an invalid XPath and a missing node all give
        /// an empty string, so the result cannot tell these cases apart from an empty node.
        /// </summary>
        public virtual string GetXmlString(string path)
        {
            if (Xml != null)
            {
                var document = ReadXmlDocumentFromString(Encoding.UTF8.GetString(Xml));
                if (document != null)
                {
                    XmlNode dataMemberNode;
                    string path1 = "/StudentProperties/" + path;
                    try
                    {
                        dataMemberNode = document.SelectSingleNode(path1);
                    }
                    catch (XPathException)
                    {                        
                        return string.Empty;
                    }
                    if (dataMemberNode == null)
                    {
                        return string.Empty;
                    }
                    return dataMemberNode.InnerXml;
                }
            }

            return string.Empty;
        }
        #endregion
    }
}
