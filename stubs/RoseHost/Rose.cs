// Stands in for Rose's object model: only what the add-in reaches late-bound, an application
// whose current model holds named classes.
using System;
using System.Collections;

namespace RoseHost
{
	/// <summary>Rose's application object.</summary>
	public class RoseApplication
	{
		public RoseModel CurrentModel { get; set; }
	}

	public class RoseModel
	{
		private ArrayList _classes = new ArrayList();

		public RoseModel(String[] classNames)
		{
			foreach (String name in classNames)
				_classes.Add(new RoseClass(name));
		}

		public RoseClassCollection GetAllClasses()
		{
			return new RoseClassCollection(_classes);
		}
	}

	/// <summary>A collection of classes that counts from 1, as Rose's collections do.</summary>
	public class RoseClassCollection
	{
		private ArrayList _classes;

		public RoseClassCollection(ArrayList classes)
		{
			_classes = classes;
		}

		public int Count
		{
			get { return _classes.Count; }
		}

		public RoseClass GetAt(int index)
		{
			return (RoseClass)_classes[index - 1];
		}
	}

	public class RoseClass
	{
		public RoseClass(String name)
		{
			Name = name;
		}

		public String Name { get; set; }

		public override String ToString()
		{
			return Name;
		}
	}
}
