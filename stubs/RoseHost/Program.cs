// Stands in for Rose: loads the add-in as Rose does, then passes on a user's commands from
// standard input, one a line, as Rose's events and menu commands.
using System;
using UML13;

namespace RoseHost
{
	public class Program
	{
		private const String USAGE = "usage: new | open | close | cancel | save | deactivate | modified CLASS REASON | key CODE KEY"
			+ " | options | cache | lock | unlock | register TOOL | read ID | security | shutdown";

		/// <summary>The arguments name the classes of Rose's current model.</summary>
		public static void Main(String[] args)
		{
			RoseApplication rose = new RoseApplication();
			rose.CurrentModel = new RoseModel(args);
			RoseAddIn.Application addIn = new RoseAddIn.Application();
			addIn.OnAppInit(rose);
			String line;
			while ((line = Console.ReadLine()) != null)
			{
				String[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
				if (words.Length == 0)
					continue;
				try
				{
					Console.WriteLine(run(addIn, rose, words));
				}
				catch (Exception e) when (e is FormatException || e is OverflowException)
				{
					Console.WriteLine(USAGE);
				}
			}
			addIn.onShutdownCallback();
		}

		/// <summary>Makes the call that the command names and gives back its one line of result.</summary>
		private static String run(RoseAddIn.Application addIn, RoseApplication rose, String[] words)
		{
			String command = words[0] + " " + (words.Length - 1);
			switch (command)
			{
				case "new 0": addIn.OnNewModel(rose); return "ok";
				case "open 0": addIn.OnOpenModel(rose); return "ok";
				case "close 0": addIn.OnCloseModel(rose); return "ok";
				case "cancel 0": addIn.OnCancelModel(rose, null); return "ok";
				case "save 0": addIn.OnSaveModel(rose, null, false); return "ok";
				case "deactivate 0": addIn.OnDeactivate(rose); return "ok";
				case "modified 2":
					RoseClass item = findClass(rose.CurrentModel, words[1]);
					if (item == null)
						return USAGE;
					addIn.OnModifiedModelElementEx(rose, item, Int32.Parse(words[2]), null);
					return "ok";
				case "key 2": addIn.onKeyboardMouseCallback(Int32.Parse(words[1]), Int32.Parse(words[2])); return "ok";
				case "options 0": addIn.defineOptions(rose); return "ok";
				case "cache 0": addIn.cache(rose); return MElement._mbase.ToString();
				case "lock 0": addIn.doLock(); return "ok";
				case "unlock 0": addIn.doUnlock(); return "ok";
				case "register 1": return addIn.registerRemoteMBase(words[1]).ToString();
				case "read 1":
					if (!addIn.getRemoteMBaseMessage(Int32.Parse(words[1])))
						return "no message";
					return "description=" + addIn.getDescription() + " origin=" + addIn.getOrigin() + " reference=" + addIn.getReference()
						+ " type=" + addIn.getTypeX() + " time=" + addIn.getTime();
				case "security 0": return addIn.getSecurityID();
				case "shutdown 0": addIn.onShutdownCallback(); return "";
				default: return USAGE;
			}
		}

		private static RoseClass findClass(RoseModel model, String name)
		{
			RoseClassCollection classes = model.GetAllClasses();
			for (int i = 1; i <= classes.Count; i++)
				if (classes.GetAt(i).Name == name)
					return classes.GetAt(i);
			return null;
		}
	}
}
