using System;
using jQueryApi;

namespace ZendeNex {
	public class PopOptions {
		/// <summary>
		/// HTML shown in the dialog above its OK button.
		/// </summary>
		public string Msg;
		/// <summary>
		/// Style entries applied to the dialog.
		/// </summary>
		public Dictionary Css;
		/// <summary>
		/// Called with the OK click's event once the dialog is removed.
		/// </summary>
		public jQueryEventHandler CloseFn;
		public Pop Pop;
	}

	/// <summary>
	/// A dialog with an OK button, shown above everything else on the page.
	/// </summary>
	public class Pop {
		const string Css = @"
.zendenex-pop {
    position: fixed;
    top: 30%;
    left: 50%;
    transform: translateX(-50%);
    z-index: 100000;
    background: #fff;
    border: 1px solid #888;
    padding: 16px;
}
.zendenex-pop > button {
    display: block;
    margin-top: 12px;
}
";

		public jQueryObject Element;

		/// <summary>
		/// The setup gets the options with the dialog's element already made; Msg is shown once it
		/// returns.
		/// </summary>
		public static void Ok(Action<PopOptions> setup) {
			MyCss.AddStyleOnce(typeof(Pop).FullName, Css);
			var po = new PopOptions { Pop = new Pop { Element = jQuery.FromHtml("<div class='zendenex-pop'></div>") } };
			setup(po);
			var el = po.Pop.Element;
			var ok = jQuery.FromHtml("<button>OK</button>").Click(e => {
				el.Remove();
				if (po.CloseFn != null) po.CloseFn(e);
			});
			el.Html(po.Msg).Append(ok);
			if (po.Css != null)
				foreach (var style in po.Css) el.CSS(style.Key, (string)style.Value);
			jQuery.Select("body").Append(el);
		}
	}
}
