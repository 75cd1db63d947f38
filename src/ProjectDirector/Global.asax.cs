/*
 * Maps one default route that sends a bare path to Employee/List and installs a controller factory
 * at start-up. The factory builds EmployeeController with a new repository on the
 * "ProjectDirector" connection string each time one is requested, and passes every other
 * controller type to the default factory.
 */
using System;
using System.Configuration;
using System.Web.Mvc;
using System.Web.Routing;
using ProjectDirector.Controllers;
using ProjectDirector.Domain.Concretes;

namespace ProjectDirector
{
    public class MvcApplication : System.Web.HttpApplication
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            // Because id is optional, both Employee/List and Employee/Details/{id} match this
            // route.
            routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Employee", action = "List", id = UrlParameter.Optional });
        }

        protected void Application_Start()
        {
            RegisterRoutes(RouteTable.Routes);
            ControllerBuilder.Current.SetControllerFactory(new ProjectDirectorControllerFactory());
        }
    }

    /// <summary>
    /// Gives each EmployeeController a repository of its own on the configured connection string.
    /// </summary>
    public class ProjectDirectorControllerFactory : DefaultControllerFactory
    {
        protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
        {
            if (controllerType == typeof(EmployeeController))
                return new EmployeeController(new ProjectDirectorRepository(
                    ConfigurationManager.ConnectionStrings["ProjectDirector"].ConnectionString));
            return base.GetControllerInstance(requestContext, controllerType);
        }
    }
}
