/*
 * Holds a set of gates and reads and writes it as XML with root element Gates, through one lazily
 * created XmlSerializer shared by all lists.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Cydania.LapTimer
{
    [XmlRoot("Gates")]
    public class GateList : List<Gate>
    {
        static XmlSerializer serializer;
        static XmlSerializerNamespaces ns;

        protected static XmlSerializer Serializer
        {
            get
            {
                if (serializer == null)
                {
                    serializer = new XmlSerializer(typeof(GateList));

                    ns = new XmlSerializerNamespaces();
                    // An empty prefix mapped to an empty namespace keeps the usual xmlns
                    // attributes off the root.
                    ns.Add("", "");
                }

                return serializer;
            }
        }

        public void Serialize(Stream stream)
        {
            // Serializer is read before ns is passed, so ns is already set on the first call.
            Serializer.Serialize(stream, this, ns);
        }

        /// <summary>
        /// Returns a new list read from the stream and leaves this instance unchanged.
        /// </summary>
        public GateList Deserialize(MemoryStream stream)
        {
            return (GateList)Serializer.Deserialize(stream);
        }
    }
}
