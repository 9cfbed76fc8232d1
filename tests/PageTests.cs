/*
 * Drives the page that Program.Main set up by sending jQuery snippets to Runner.Page, then reads
 * counts, values and text back from the page to check the subscribe box, its dialogs and the email
 * filter. All tests share one live page, so each test closes every dialog it opens, with Ok or by
 * removing it, and later tests see what earlier ones left. Count, Enter and Ok are private, so the
 * runner, which only invokes public static methods, never runs them as tests.
 */
using System.IO;
using System.Threading.Tasks;
using RentaNex;
using Xunit;
using ZendeNex;
using static Tests.Runner;

namespace Tests {
	/// <summary>
	/// The visitor's jobs on the page that Program.Main set up, done through jQuery.
	/// </summary>
	public static class PageTests {
		const string Field = "$('#title-subscribe .email')";

		/// <summary>
		/// jQuery's length comes back through the interop as a JavaScript number, which arrives
		/// boxed as a double.
		/// </summary>
		static double Count(string selector) {
			return (double)Page("$(\"" + selector + "\").length");
		}

		static async Task Enter() {
			// Fires a synthetic keyup carrying key code 13 instead of typing; the 20 ms pause lets
			// the page's handlers finish before the caller checks anything.
			Page(Field + ".trigger($.Event('keyup', { which: 13 }))");
			await Task.Delay(20);
		}

		/// <summary>
		/// Presses OK and waits until Enter is bound again.
		/// </summary>
		static async Task Ok() {
			// As Pop.Ok wires it, the click removes the dialog and then calls its CloseFn.
			Page("$('.zendenex-pop button').click()");
			await Task.Delay(350);
		}

		/// <summary>
		/// Constructing a second Subscribe must not add a second style element for the box.
		/// </summary>
		public static void LoadPutsTheBoxInPlaceWithItsStyleOnce() {
			Assert.Equal(0, Count("div.news-sign-up"));
			Assert.Equal(1, Count("#title-subscribe .email + .action img"));
			new Subscribe();
			Assert.Equal(1, Count("head style:contains('#title-subscribe')"));
		}

		public static async Task ClickWithAnAddressSubscribes() {
			// Inform.Debug writes to Console.Out and Inform.Error to Console.Error, so both are
			// captured here; the finally restores them even when an assert throws, so the runner's
			// FAIL line still reaches the real console.
			TextWriter log = Console.Out, error = Console.Error, logged = new StringWriter(), errored = new StringWriter();
			Console.SetOut(logged);
			Console.SetError(errored);
			try {
				// The spaces around the address must be trimmed before it appears in the dialog's
				// field.
				Page(Field + ".val(' ann@example.com '); $('#title-subscribe .action').click()");
				await Task.Delay(20);
				Assert.Equal("ann@example.com", Page("$('.zendenex-pop .email').val()"));
				Assert.Equal("left", Page("$('.zendenex-pop').css('text-align')"));
				Page("$('.zendenex-pop .news-extra-blog').prop('checked', true)");
				await Ok();
			} finally {
				Console.SetOut(log);
				Console.SetError(error);
			}
			Assert.Equal(0, Count(".zendenex-pop"));
			const string line = "email ann@example.com, alsoblog True :: store function not created";
			Assert.Equal(line, logged.ToString().Trim());
			// The same line is expected on both streams.
			Assert.Equal(line, errored.ToString().Trim());
		}

		public static async Task BadAddressAsksForAValidOne() {
			Page(Field + ".val('').focus()");
			await Enter();
			// text() joins the message with the button's label, hence the OK stuck to the end.
			Assert.Equal("Please enter a valid email address.OK", Page("$('.zendenex-pop').text()"));
			await Enter();
			// A second Enter while the warning is up must not stack another dialog.
			Assert.Equal(1, Count(".zendenex-pop"));
			await Ok();
			Page(Field + ".val('ann@')");
			await Enter();
			Assert.Equal(1, Count(".zendenex-pop:contains('valid email')"));
			await Ok();
			Page(Field + ".val('ann@example.com')");
			await Enter();
			// Making the address invalid inside the dialog and pressing OK brings the warning
			// back.
			Page("$('.zendenex-pop .email').val('ann@')");
			await Ok();
			Assert.Equal(1, Count(".zendenex-pop:contains('valid email')"));
			await Ok();
		}

		public static async Task EnterOpensOneDialogHoweverOftenTheFieldIsFocused() {
			// Focusing the field three times must not leave three Enter handlers, which would open
			// three dialogs.
			Page(Field + ".val('ann@example.com').focus().blur().focus().blur().focus()");
			await Enter();
			Assert.Equal(1, Count(".zendenex-pop:contains('Welcome')"));
			// Removes the dialog directly, so its CloseFn is never called.
			Page("$('.zendenex-pop').remove()");
		}

		public static async Task ShiftClickGreets() {
			// A plain click must open nothing, and it is checked without waiting.
			Page("$('body').click()");
			Assert.Equal(0, Count(".zendenex-pop"));
			Page("$('body').trigger($.Event('click', { shiftKey: true }))");
			Assert.Equal(1, Count(".zendenex-pop i:contains('Well hello there!')"));
			await Ok();
		}

		public static void EmailFilterTakesOneAddressAndKeepsNoState() {
			foreach (var bad in new[] { "", "ann", "ann@", "ann@example", "a b@example.com", "ann@example.com ann@example.com" })
				Assert.False(Rx.EmailFilter.Test(bad), bad);
			Assert.True(Rx.EmailFilter.Test("ann@example.com"));
			Assert.True(Rx.EmailFilter.Test("ann@example.com"));
		}
	}
}
