/*
 * Drives RoseAddIn.Application through the calls Rose makes, then reads what each client tool
 * receives with getRemoteMBaseMessage and the getters: type, description, reference, origin and
 * time. Each test registers its own tool and first drains what registration queued for it, so
 * messages left by other tests do not disturb it.
 */
using System;
using System.Threading;
using RoseAddIn;
using RoseHost;
using UML13;
using ValdeLor.Collections;
using Xunit;

namespace Tests
{
	/// <summary>
	/// The add-in as Rose calls it. The model base is one static instance, so these tests stay in
	/// one class, and each tool drains its catch-up messages before asserting on new ones.
	/// </summary>
	public class AddInTests
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so app is fresh, but MElement._mbase is static
		/// and shared by every test.
		/// </summary>
		private RoseAddIn.Application app = new RoseAddIn.Application();
		/// <summary>
		/// Reference checks use Assert.Same, so messages must carry this very object.
		/// </summary>
		private object rose = new object();

		/// <summary>
		/// Registration queues every message sent so far; the empty loop reads them all, so the
		/// tool's next read is the first message sent after this call.
		/// </summary>
		private int newTool()
		{
			int id = app.registerRemoteMBase("tool");
			while (app.getRemoteMBaseMessage(id)) {}
			return id;
		}

		/// <summary>
		/// Origin -1 is expected for every event, as these come from Rose and not from a tool.
		/// </summary>
		private void assertNext(int id, int type, string description, object reference)
		{
			Assert.True(app.getRemoteMBaseMessage(id));
			Assert.Equal(type, app.getTypeX());
			Assert.Equal(description, app.getDescription());
			Assert.Same(reference, app.getReference());
			Assert.Equal(-1, app.getOrigin());
		}

		[Fact]
		public void ModelEventsReachRegisteredTools()
		{
			int id = newTool();
			long before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			app.OnNewModel(rose);
			app.OnOpenModel(rose);
			app.OnCloseModel(rose);
			// Messages arrive in sending order: new is type 20, open 21, close 22, each with an
			// empty description and the Rose object.
			assertNext(id, 20, "", rose);
			// The message time is in Unix milliseconds, between the two clock readings.
			Assert.InRange(app.getTime(), before, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
			assertNext(id, 21, "", rose);
			assertNext(id, 22, "", rose);
			Assert.False(app.getRemoteMBaseMessage(id));
		}

		[Fact]
		public void CancelAndSaveCarryNoReference()
		{
			int id = newTool();
			app.OnCancelModel(rose, null);
			app.OnSaveModel(rose, null, false);
			// Cancel and save, types 23 and 24, carry null as reference.
			assertNext(id, 23, "", null);
			assertNext(id, 24, "", null);
		}

		[Fact]
		public void OnlyTaggedValueModificationsAreSent()
		{
			int id = newTool();
			object item = new object();
			// Only reason 121 sends a message, type 32 with the modified item; reason 122 sends
			// none, as the final read confirms.
			app.OnModifiedModelElementEx(rose, item, 121, null);
			app.OnModifiedModelElementEx(rose, item, 122, null);
			assertNext(id, 32, "[taggedValues]", item);
			Assert.False(app.getRemoteMBaseMessage(id));
		}

		[Fact]
		public void DeactivationIsSent()
		{
			int id = newTool();
			app.OnDeactivate(rose);
			assertNext(id, 2, "", rose);
		}

		[Fact]
		public void HookCallbackIsSentWithTheRoseApplication()
		{
			int id = newTool();
			// The callback's reference is the static _rose, so it is set first; the first argument
			// becomes the type and the second the description as text, 7 and "65" here.
			RoseAddIn.Application._rose = rose;
			app.onKeyboardMouseCallback(7, 65);
			assertNext(id, 7, "65", rose);
		}

		[Fact]
		public void LateToolsCatchUpOnEarlierMessages()
		{
			// The first tool may be queued any number of earlier messages; counting them lets the
			// second tool's catch-up be checked exactly.
			int first = app.registerRemoteMBase("first");
			int earlier = 0;
			while (app.getRemoteMBaseMessage(first)) earlier++;
			app.OnNewModel(rose);
			int second = app.registerRemoteMBase("second");
			Assert.Equal(first + 1, second);
			// The second tool gets every earlier message, then the one sent before it registered.
			for (int i = 0; i < earlier; i++)
				Assert.True(app.getRemoteMBaseMessage(second));
			assertNext(second, 20, "", rose);
			Assert.False(app.getRemoteMBaseMessage(second));
			// Catching up the second tool leaves the first tool's copy in place.
			assertNext(first, 20, "", rose);
		}

		[Fact]
		public void NoMessageClearsTheGetters()
		{
			int id = newTool();
			app.OnOpenModel(rose);
			Assert.True(app.getRemoteMBaseMessage(id));
			// A failed read resets the getters, to null for objects and -1 for numbers.
			Assert.False(app.getRemoteMBaseMessage(id));
			Assert.Null(app.getDescription());
			Assert.Equal(-1, app.getOrigin());
			Assert.Null(app.getReference());
			Assert.Equal(-1, app.getTypeX());
			Assert.Equal(-1, app.getTime());
			// Ids out of range, above or below, give false rather than an exception.
			Assert.False(app.getRemoteMBaseMessage(id + 1000));
			Assert.False(app.getRemoteMBaseMessage(-2));
		}

		[Fact]
		public void CacheLoadsTheCurrentModelsClasses()
		{
			RoseApplication roseApp = new RoseApplication();
			roseApp.CurrentModel = new RoseModel(new string[] { "Order", "Customer" });
			RoseAddIn.Application._rose = roseApp;
			app.cache(roseApp);
			// Invoke maps each cached class to its name, collected as a Set, so order does not
			// matter.
			Assert.True(new Set(new object[] { "Order", "Customer" }).Equals(MElement._mbase.Invoke("ToString")));
			roseApp.CurrentModel = new RoseModel(new string[] { "Invoice" });
			// A second cache leaves only the new model's classes.
			app.cache(roseApp);
			Assert.True(new Set(new object[] { "Invoice" }).Equals(MElement._mbase.Invoke("ToString")));
			RoseAddIn.Application._rose = rose;
			// A plain object has no CurrentModel, so the late-bound call fails.
			Assert.ThrowsAny<MissingMemberException>(() => app.cache(rose));
			// Lock(0) succeeding shows the lock is free after the failed cache.
			Assert.True(MElement._mbase.Lock(0));
			MElement._mbase.Unlock();
		}

		[Fact]
		public void LockFailsWhileAnotherThreadHoldsIt()
		{
			// The other thread takes the lock and ends without releasing it, so Lock(0) here fails
			// at once until this thread calls Unlock.
			Thread other = new Thread(() => MElement._mbase.Lock(-1));
			other.Start();
			other.Join();
			Assert.False(MElement._mbase.Lock(0));
			MElement._mbase.Unlock();
			Assert.True(MElement._mbase.Lock(0));
			MElement._mbase.Unlock();
		}

		[Fact]
		public void SecurityIdIsTheDefault()
		{
			Assert.Equal(WinSecurityService.DEFAULT_SECURITY_ID, app.getSecurityID());
		}

		[Fact]
		public void ToStringHasJavasForm()
		{
			// Expected: full class name, '@' and the hash code in lower-case hex.
			Assert.Equal("RoseAddIn.Application@" + app.GetHashCode().ToString("x"), app.ToString());
		}
	}
}
