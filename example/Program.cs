/*
 * Builds a small router tree in the SQLite file named by the first argument, then prints it back.
 * When the file is new, the schema comes from WebRouter.sql first. Each router is inserted with
 * its children and modules, and a jump row joins them, all in one SubmitChanges call. A fresh
 * context then reads the rows back, so the output shows what the database stored rather than
 * objects cached by the first context.
 */
namespace Sparrow.Example
{
	using System;
	using System.IO;
	using System.Linq;
	using Sparrow.Stubs;
	using Sparrow.Web.Router.Providers;

	public class Program
	{
		public static void Main(string[] args)
		{
			// This must be checked before Open, because opening a SQLite file creates it when
			// missing.
			bool isNew = !File.Exists(args[0]);
			using (SqlServerStandIn connection = new SqlServerStandIn(args[0]))
			{
				connection.Open();
				WebRouterDataContext context = new WebRouterDataContext(connection);
				if (isNew)
				{
					context.ExecuteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebRouter.sql")));
				}
				Router root = new Router { Id = "home", Name = "Home", Sequence = 0, RoutePath = "/" };
				// Sequence sets the printed order, not insertion order, so about (1) comes before
				// news (2).
				root.Routers.Add(new Router { Id = "news", Name = "News", Sequence = 2, RoutePath = "/news" });
				root.Routers.Add(new Router { Id = "about", Name = "About", Sequence = 1, RoutePath = "/about" });
				root.RouterModules.Add(new RouterModule { RouterModuleName = "menu" });
				root.RouterModules.Add(new RouterModule { RouterModuleName = "banner" });
				context.Routers.InsertOnSubmit(root);
				// The jump row names routers and module by key strings, not by object references.
				context.JumpableRouters.InsertOnSubmit(new JumpableRouter { RouterId = "home", RouterModuleName = "menu", TargetRouterId = "about" });
				context.SubmitChanges();

				context = new WebRouterDataContext(connection);
				foreach (Router router in context.Routers.OrderBy(r => r.Sequence))
				{
					Console.WriteLine("{0} ({1}, {2}) parent: {3}", router.Id, router.Name, router.RoutePath, router.Router1 == null ? "-" : router.Router1.Id);
					Console.WriteLine("  children: " + string.Join(", ", router.Routers.OrderBy(r => r.Sequence).Select(r => r.Id)));
					Console.WriteLine("  modules: " + string.Join(", ", router.RouterModules.Select(m => m.RouterModuleName)));
					// ToList runs the database query before the strings are joined in memory.
					Console.WriteLine("  jumps: " + string.Join(", ", context.JumpableRouters.Where(j => j.RouterId == router.Id).ToList().Select(j => j.RouterModuleName + " -> " + j.TargetRouterId)));
				}
			}
		}
	}
}
