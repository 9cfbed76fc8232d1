/*
 * On static initialization, aliases window.$ to jQuery, replaces news sign-up divs with a shown
 * Subscribe button, and pops a message on shift-click.
 */
using ZendeNex;
using System;
using System.Html;
using System.Runtime.CompilerServices;
using jQueryApi;

namespace RentaNex {
	public static class Main {
		static Main() {
			Script.Literal("window.$ = window.jQuery");

			jQuery.Select("div.news-sign-up").ReplaceWith(new Subscribe().Button).Show();

			jQuery.Select("html").Click(e => {
				if (e.ShiftKey) {
					Pop.Ok(po => {
						po.Msg = "<i>Well hello there!</i>";
					});
				}
			});
		}
	}
}
