/*
 * Builds an email subscribe box and runs its popup flow. Clicking the action link, or pressing
 * Enter in the email field, validates the trimmed address: an invalid one shows a warning popup,
 * and a valid one opens a form popup prefilled with it. Closing that form popup re-reads and
 * re-validates its fields, then reports them through Inform. The Enter handler is attached on
 * focus, removed on each click and re-attached 300 ms after a popup closes.
 */
using System;
using System.Html;
using System.Html.Css;
using System.Runtime.CompilerServices;
using jQueryApi;
using ZendeNex;

namespace RentaNex {
    public class Subscribe {
        const string Css = @"
#title-subscribe {
    float: right;
    margin-top: -110px;
    margin-right: 50px;
}
#title-subscribe .action img {
    height: 28px;
    width: auto;
}
#title-subscribe input {
    font-size: 12px;
}
";

        const string Html = @"
<div id='title-subscribe'  title='subscribe to my news letter'>
<input type='text' class='email' placeholder='email' size='20'/>
<a class='action' href='javascript:;'><img src='/wp-content/themes/RentaNex/images/metroemail.png'/></a>
</div>
";
        const string PopForm = @"
<div id='subscribe-extra'>
<h1>Welcome</h1>
<input type='text' class='email' placeholder='email' size='40'/><br/><br/>
<input type='checkbox' class='news-extra-blog'> Also subscribe to my blog posts<br/><br/>
</div>
";

        /// <summary>
        /// _el and _email are set by the Button getter and _ui when the form popup opens, so Button
        /// must be read before any handler runs.
        /// </summary>
        jQueryObject _el, _email, _ui;

        /// <summary>
        /// Lets PopValidEmail call RegisterRetKey without an event; it forwards null.
        /// </summary>
        [AlternateSignature]
        void RegisterRetKey() { RegisterRetKey(null); }

        public Subscribe() {
            MyCss.AddStyleOnce(typeof(Subscribe).FullName, Css);
        }

        public jQueryObject Button {
            get {
                _el = jQuery.FromHtml(Html);
                _el.Find(".action").Click(OnClick);
                _email = _el.Find(".email");
                _email.Focus(RegisterRetKey);
                return _el;
            }
        }

        /// <summary>
        /// The namespaced "keyup.subscribe" event lets unbind remove only this handler, and
        /// unbinding first stops repeated focus from stacking handlers.
        /// </summary>
        void RegisterRetKey(jQueryEvent ej) {
            // hack: prevent loose action form being triggered
            _email.Unbind("keyup.subscribe").Bind("keyup.subscribe", e => {
                if (e.Which == 13) {
                    Snsb.CancelEvent(e);
                    OnClick(e);
                }
            });
        }
        void UnRegRetKey() {
            _email.Unbind("keyup.subscribe");
        }

        void OnClick(jQueryEvent e){
            // Detached so keystrokes while a popup is open don't trigger another click.
            UnRegRetKey();
            var em = _email.GetValue().Trim();
            if (!Rx.EmailFilter.Test(em)) {
                PopValidEmail();
                return;
            }
            Pop.Ok(po => {
                _ui = po.Pop.Element;
                po.Msg = PopForm;
                po.Css = new Dictionary { { "text-align", "left" } };
                Snsb.Defer(() => {
                    _ui.Find(".email").Value(em);
                });
                // OnSubmit receives the original click event, not the close event.
                po.CloseFn = delegate(jQueryEvent a) {
                    Snsb.Defer(()=>{ RegisterRetKey(null); }, 300);
                    OnSubmit(e);
                };
            });
        }

        void PopValidEmail() {
            Pop.Ok(po => {
                po.Msg = "Please enter a valid email address.";
                po.CloseFn = delegate(jQueryEvent a) {
                    Snsb.Defer(() => { RegisterRetKey(); }, 300);
                };
            });

        }


        void OnSubmit(jQueryEvent e){
            var em = _ui.Find(".email").GetValue().Trim();
            var alsoBlog = _ui.Find(".news-extra-blog").Is(":checked");
            if (!Rx.EmailFilter.Test(em)) {
                PopValidEmail();
                return;
            }
            Inform.Debug("email {0}, alsoblog {1} :: store function not created", em, alsoBlog );
            Inform.Error("email {0}, alsoblog {1} :: store function not created", em, alsoBlog );
        }
    }
}
