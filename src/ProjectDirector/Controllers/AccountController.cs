/*
 * Signs users in and out with forms authentication and creates accounts through the membership
 * provider. Both POST actions first pass their inputs to Filled, which records a model error and
 * stops at any null or empty field. A valid logon or a created account sets a session-only auth
 * cookie and redirects to the employee list, while a failure shows the view again with the model
 * error.
 */
using System.Web.Mvc;
using System.Web.Security;

namespace ProjectDirector.Controllers
{
    public class AccountController : Controller
    {
        public ActionResult LogOn()
        {
            return View();
        }

        [HttpPost]
        public ActionResult LogOn(string userName, string password, string returnUrl)
        {
            if (Filled(userName, password))
            {
                if (Membership.ValidateUser(userName, password))
                {
                    FormsAuthentication.SetAuthCookie(userName, false);
                    // IsLocalUrl is false for a null or off-site URL, so those fall through to the
                    // employee list.
                    if (Url.IsLocalUrl(returnUrl))
                        return Redirect(returnUrl);
                    return RedirectToAction("List", "Employee");
                }
                ModelState.AddModelError("", "The user name or password is incorrect.");
            }
            return View();
        }

        public ActionResult LogOff()
        {
            FormsAuthentication.SignOut();
            return RedirectToAction("LogOn");
        }

        public ActionResult Register()
        {
            return View();
        }

        [HttpPost]
        public ActionResult Register(string userName, string email, string password)
        {
            if (Filled(userName, email, password))
            {
                MembershipCreateStatus status;
                // The status, not an exception, carries the outcome, and a failure's enum name is
                // put into the error message.
                Membership.CreateUser(userName, password, email, null, null, true, out status);
                if (status == MembershipCreateStatus.Success)
                {
                    FormsAuthentication.SetAuthCookie(userName, false);
                    return RedirectToAction("List", "Employee");
                }
                ModelState.AddModelError("", "The account was not created: " + status);
            }
            return View();
        }

        /// <summary>
        /// Returns at the first empty field, so only one error is added however many fields are
        /// blank.
        /// </summary>
        private bool Filled(params string[] fields)
        {
            foreach (string field in fields)
                if (string.IsNullOrEmpty(field))
                {
                    ModelState.AddModelError("", "Every field is required.");
                    return false;
                }
            return true;
        }
    }
}
