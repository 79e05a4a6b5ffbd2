/*
 * Wraps an XPath node iterator so that foreach and ToArray yield XmlNode objects, taking each node
 * from the iterator's current position through IHasXmlNode. Every enumerator shares the single
 * wrapped iterator, so the nodes can be walked only once. A second foreach, or a ToArray after
 * one, finds the iterator already exhausted.
 */
using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;

namespace CreaturesAndCastles
{
	public class XmlNodesEnumerable : IEnumerable
	{
		private XPathNodeIterator _iterator;
		public XmlNodesEnumerable(XPathNodeIterator iterator)
		{
			_iterator = iterator;
		}
		
		public XmlNode[] ToArray()
		{
			ArrayList items = new ArrayList();
			IEnumerator enumerator = new XmlNodesEnumerator(_iterator);
			while (enumerator.MoveNext())
			{
				items.Add(enumerator.Current);
			}
			
			return (XmlNode[])items.ToArray(typeof (XmlNode));
		}
		
		#region IEnumerable implementation
		IEnumerator IEnumerable.GetEnumerator ()
		{
			return new XmlNodesEnumerator(_iterator);
		}
		#endregion

		private class XmlNodesEnumerator : IEnumerator
		{
			private XPathNodeIterator _iterator;
			
			public XmlNodesEnumerator(XPathNodeIterator iterator)
			{
				_iterator = iterator;
			}
			#region IEnumerator implementation
			void IEnumerator.Reset ()
			{
				// Because Reset throws, a new XPathNodeIterator must be supplied to enumerate
				// again.
				throw new NotSupportedException("Can't reset this enumerator.");
			}
			object IEnumerator.Current {
				get {
					// Navigators over non-DOM stores such as XPathDocument do not implement
					// IHasXmlNode, so iterating them fails here.
					IHasXmlNode result = _iterator.Current as IHasXmlNode;
					if(result == null)
						throw new ArgumentException("Can only traverse XmlNode iterators.");
						
					return result.GetNode();
				}
			}
			bool IEnumerator.MoveNext ()
			{
				return _iterator.MoveNext();
			}
			#endregion
		}
	}
}
