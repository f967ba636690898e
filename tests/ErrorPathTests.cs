/*
 * Checks two failure paths of the router mapping: changing a foreign key id once its reference
 * object is set, and inserting a router whose Id is already stored.
 */
namespace Sparrow.Tests
{
	using System.Data.Common;
	using System.Data.Linq;
	using System.Linq;
	using Sparrow.Stubs;
	using Sparrow.Web.Router.Providers;
	using Xunit;

	public class ErrorPathTests
	{
		[Fact]
		public void ForeignKeyCannotChangeOnceItsReferenceIsAssigned()
		{
			Router home = new Router { Id = "home", Name = "Home" };
			Router about = new Router { Id = "about", Name = "About", Router1 = home };
			RouterModule menu = new RouterModule { RouterModuleName = "menu", Router = home };
			// Assigning the id the reference already implies does not throw; the asserts below
			// show that a different id does.
			about.ParentId = "home";
			menu.RouterId = "home";
			Assert.Throws<ForeignKeyReferenceAlreadyHasValueException>(() => about.ParentId = "news");
			Assert.Throws<ForeignKeyReferenceAlreadyHasValueException>(() => menu.RouterId = "news");
		}

		[Fact]
		public void RouterWithStoredIdIsRefused()
		{
			using (SqlServerStandIn connection = WebRouterTests.CreateDatabase())
			{
				WebRouterDataContext context = new WebRouterDataContext(connection);
				context.Routers.InsertOnSubmit(new Router { Id = "home", Name = "Home" });
				context.SubmitChanges();

				context = new WebRouterDataContext(connection);
				// This second context has not loaded "home", so the duplicate reaches the
				// database, which refuses it.
				context.Routers.InsertOnSubmit(new Router { Id = "home", Name = "Other" });
				Assert.ThrowsAny<DbException>(() => context.SubmitChanges());
				// A fresh context confirms the first row is still the only one, unchanged.
				Assert.Equal("Home", new WebRouterDataContext(connection).Routers.Single().Name);
			}
		}
	}
}
