// Stand-in for the XMLParser Unity script (XMLParser, XMLNode, XMLNodeList). The parsing is handed
// to System.Xml.Linq. A node is read with paths of '>'-separated steps: a tag name gives the list of
// child elements with that name, a number picks one node of a list and "@name" gives an attribute.
// For example "ROOT>0>table>3>@level" is the level attribute of the fourth <table> in the first
// <ROOT>. A path that leads nowhere gives null.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

public class XMLParser {

	public XMLNode Parse(string content) {
		return new XMLNode(XDocument.Parse(content.TrimStart('\uFEFF')));
	}
}

public class XMLNode {

	private readonly XContainer _container;

	internal XMLNode(XContainer container) {
		_container = container;
	}

	public XMLNodeList GetNodeList(string path) {
		List<XElement> list = Walk(path) as List<XElement>;
		if(list == null) {
			return null;
		}
		XMLNodeList nodes = new XMLNodeList();
		foreach(XElement element in list) {
			nodes.Add(new XMLNode(element));
		}
		return nodes;
	}

	public string GetValue(string path) {
		return Walk(path) as string;
	}

	// Walks the path; each step yields an XContainer, a List<XElement>, a string or null.
	private object Walk(string path) {
		object current = _container;
		foreach(string step in path.Split('>')) {
			XContainer container = current as XContainer;
			List<XElement> list = current as List<XElement>;
			int index;
			if(list != null && int.TryParse(step, NumberStyles.None, CultureInfo.InvariantCulture, out index)) {
				current = index < list.Count ? list[index] : null;
			} else if(container == null) {
				return null;
			} else if(step.StartsWith("@")) {
				XElement element = container as XElement;
				XAttribute attribute = element != null ? element.Attribute(step.Substring(1)) : null;
				current = attribute != null ? attribute.Value : null;
			} else {
				List<XElement> children = container.Elements(step).ToList();
				current = children.Count > 0 ? children : null;
			}
			if(current == null) {
				return null;
			}
		}
		return current;
	}
}

public class XMLNodeList : List<XMLNode> {
}
