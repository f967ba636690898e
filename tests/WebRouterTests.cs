/*
 * Round-trip tests of the router mapping, each on its own new SQLite database. Every test writes
 * through one WebRouterDataContext. It then reads and changes the data through fresh contexts on
 * the same open connection, so the asserts see stored rows rather than cached objects. The tests
 * cover the parent and child tree, the modules owned by a router, and lookup of jumpable routers
 * by router and module.
 */
namespace Sparrow.Tests
{
	using System;
	using System.IO;
	using System.Linq;
	using Sparrow.Stubs;
	using Sparrow.Web.Router.Providers;
	using Xunit;

	public class WebRouterTests
	{
		/// <summary>
		/// Each call makes a uniquely named file in the temp directory, so tests share no data. The
		/// returned connection is already open and owned by the caller, who disposes it.
		/// WebRouter.sql must sit beside the running assembly.
		/// </summary>
		internal static SqlServerStandIn CreateDatabase()
		{
			SqlServerStandIn connection = new SqlServerStandIn(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db"));
			connection.Open();
			new WebRouterDataContext(connection).ExecuteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WebRouter.sql")));
			return connection;
		}

		[Fact]
		public void RouterTreeIsStoredChangedAndDeleted()
		{
			using (SqlServerStandIn connection = CreateDatabase())
			{
				Router root = new Router { Id = "home", Name = "Home" };
				root.Routers.Add(new Router { Id = "news", Name = "News", Sequence = 2 });
				root.Routers.Add(new Router { Id = "about", Name = "About", Sequence = 1 });
				WebRouterDataContext context = new WebRouterDataContext(connection);
				context.Routers.InsertOnSubmit(root);
				context.SubmitChanges();

				context = new WebRouterDataContext(connection);
				Router home = context.Routers.Single(r => r.Id == "home");
				// Ordering by Sequence gives about (1) before news (2), though news was added
				// first.
				Assert.Equal(new[] { "about", "news" }, home.Routers.OrderBy(r => r.Sequence).Select(r => r.Id));
				// Both children resolve Router1 to the very same instance as home, because the
				// context tracks each loaded row once.
				Assert.All(context.Routers.Where(r => r.Id != "home"), r => Assert.Same(home, r.Router1));
				home.Routers.Single(r => r.Id == "about").Name = "About us";
				// The rename was made on a child reached through home's collection, and the
				// context still tracks it, so no explicit update call is needed.
				context.SubmitChanges();

				context = new WebRouterDataContext(connection);
				Assert.Equal("About us", context.Routers.Single(r => r.Id == "about").Name);
				context.Routers.DeleteOnSubmit(context.Routers.Single(r => r.Id == "news"));
				context.SubmitChanges();
				// Deleting the leaf news leaves its parent and sibling in place.
				Assert.Equal(new[] { "about", "home" }, new WebRouterDataContext(connection).Routers.OrderBy(r => r.Id).Select(r => r.Id));
			}
		}

		[Fact]
		public void RouterModulesAreStoredRemovedAndDeletedWithTheirRouter()
		{
			using (SqlServerStandIn connection = CreateDatabase())
			{
				Router root = new Router { Id = "home", Name = "Home" };
				root.RouterModules.Add(new RouterModule { RouterModuleName = "menu" });
				root.RouterModules.Add(new RouterModule { RouterModuleName = "banner" });
				WebRouterDataContext context = new WebRouterDataContext(connection);
				context.Routers.InsertOnSubmit(root);
				context.SubmitChanges();

				context = new WebRouterDataContext(connection);
				RouterModule menu = context.RouterModules.Single(m => m.RouterModuleName == "menu");
				Assert.Equal("home", menu.Router.Id);
				// Removing the module from its router's collection is enough for the row to be
				// gone after submit, as the next query shows.
				menu.Router.RouterModules.Remove(menu);
				context.SubmitChanges();

				context = new WebRouterDataContext(connection);
				Assert.Equal(new[] { "banner" }, context.RouterModules.Select(m => m.RouterModuleName));
				// Single works because home is the only router. Its remaining banner module must
				// go with it, as the final assert checks.
				context.Routers.DeleteOnSubmit(context.Routers.Single());
				context.SubmitChanges();
				Assert.Empty(new WebRouterDataContext(connection).RouterModules);
			}
		}

		[Fact]
		public void JumpableRoutersAreFoundByRouterAndModule()
		{
			using (SqlServerStandIn connection = CreateDatabase())
			{
				WebRouterDataContext context = new WebRouterDataContext(connection);
				// Two rows share router and module and differ in target. The banner row checks
				// that the query also filters on module name.
				context.JumpableRouters.InsertOnSubmit(new JumpableRouter { RouterId = "home", RouterModuleName = "menu", TargetRouterId = "news" });
				context.JumpableRouters.InsertOnSubmit(new JumpableRouter { RouterId = "home", RouterModuleName = "menu", TargetRouterId = "about" });
				context.JumpableRouters.InsertOnSubmit(new JumpableRouter { RouterId = "home", RouterModuleName = "banner", TargetRouterId = "news" });
				context.SubmitChanges();

				context = new WebRouterDataContext(connection);
				// Only the two menu rows match, so the result is about, news, sorted by target.
				Assert.Equal(new[] { "about", "news" }, context.JumpableRouters.Where(j => j.RouterId == "home" && j.RouterModuleName == "menu").OrderBy(j => j.TargetRouterId).Select(j => j.TargetRouterId));
			}
		}
	}
}
