/*
 * Validates the command-line arguments, then starts up to three helper executables in a fixed
 * order: the application updater, the license updater and the news program. Main does no work and
 * returns success when the registry reports test mode; otherwise InitialStartupCheck decides
 * between exit code 0 and 1. If the check passes, Main splits the arguments among the factory
 * methods. Each method builds a path under the 32-bit Program Files folder and logs it; if the
 * file is missing it returns silently, otherwise it starts the file hidden and pauses one second.
 * The logger created in the static constructor is shared by Program and the factory.
 */
using BELROFEN.Insight.Core.Communication;
using BELROFEN.Insight.Core.Extensions;
using BELROFEN.Insight.Core.Services;
using System.Linq;

namespace BELROFEN.Insight.SoftwareUpdater
{
    public class Program
    {
        /// <summary>
        /// These are the process exit codes returned from Main, and InitialStartupCheck reuses them
        /// as its own pass or fail result.
        /// </summary>
        private const int OK = 0;
        private const int WRONG_INPUT_FORMAT = 1;

        private static LoggerService _logger;
        private static ConcreteApplicationFactory _applications;
        private static ICommandController _commandController;
        
        /// <summary>
        /// Runs before Main, so the logger, command controller and factory already exist when Main
        /// first uses them.
        /// </summary>
        static Program()
        {
	        _logger = new LoggerService();
            _commandController = new CommandController();

            _applications = new ConcreteApplicationFactory(_logger);
        }
        public static int Main(string[] args)
        {
            if (Core.Environment.RegistryEditor.IsApplicationInTestMode())
                return OK;

            if (InitialStartupCheck(args) == WRONG_INPUT_FORMAT)
            {
                _logger.Log("Wrong input format specified.");
                return WRONG_INPUT_FORMAT;
            }

            // Example: for '/Application:LabShop /TestEnvironment:False /Online', the updater and
            // news both receive the first three arguments, while the license updater receives only
            // '/Online'. Without '/Online' the license updater gets an empty array and returns at
            // once.
            _applications.CreateApplicationUpdater(args.Take(3).ToArray());
            _applications.CreateLicenseUpdater(args.Where(p => p == "/Online").ToArray());
            _applications.CreateNews(args.Take(3).ToArray());

            return OK;
        }

        /// <summary>
        /// A null array, an empty array and a help request all count as wrong format, so asking for
        /// help also makes Main log the error and exit with 1. Any other input is judged by the
        /// command controller.
        /// </summary>
        private static int InitialStartupCheck(string[] args)
        {
            if (args == null)
                return WRONG_INPUT_FORMAT;

            if (args.Length == 0)
                return WRONG_INPUT_FORMAT;

            // Both sides are lowercased, so the help switch matches in any casing, e.g.
            // '/ineedinformation!'.
            if (args[0].ToLowerInvariant() == "/INeedInformation!".ToLowerInvariant())
            {
                ShowHelpInformation();
                return WRONG_INPUT_FORMAT;
            }

            return _commandController.IsInputArgumentsValid(args) ? OK : WRONG_INPUT_FORMAT;
        }

        private static void ShowHelpInformation()
        {
            var showInformation = new System.Text.StringBuilder();
            showInformation.AppendLine("a.\t/Application:{application name} /TestEnvironment:False /Force:True");
            showInformation.AppendLine("Missing description.");
            showInformation.AppendLine();

            showInformation.AppendLine("b.\t/Application:{application name} /TestEnvironment:False");
            showInformation.AppendLine("Missing description.");
            showInformation.AppendLine();

            showInformation.AppendLine("c.\t/Application:{application name} /Force:True");
            showInformation.AppendLine("Missing description.");
            showInformation.AppendLine();

            showInformation.AppendLine("Examples...");
            showInformation.AppendLine();

            showInformation.AppendLine("a.\t/Application:LabShop /TestEnvironment:False /Force:True");
            showInformation.AppendLine("b.\t/Application:LabShop /TestEnvironment:False");
            showInformation.AppendLine("c.\t/Application:LabShop /Force:True");

            // Clears the console first so the usage text is shown on its own.
            System.Console.Clear();
            System.Console.WriteLine(showInformation.ToString());
            System.Console.WriteLine("Press any key to continune...");
            System.Console.WriteLine();
        }
    }

    public class ConcreteApplicationFactory
    {
        private readonly Core.Services.ILogger _logger;

        /// <summary>
        /// Expanded at run time. If the variable is undefined, ExpandEnvironmentVariables leaves
        /// the text unchanged, so the combined path does not exist and the launch methods return
        /// without starting anything.
        /// </summary>
        private const string ENVIRONMENT_VARIABLE_NAME_PROGRAMFILES_x86 = "%ProgramFiles(x86)%";

        private const string BELROFEN_INSIGHT_NEWS_EXECUTEABLE = @"\Common Files\Lorvinia and Drabera\FlexLM\BELROFEN Insight\BELROFEN Insight - News.exe";
        private const string BELROFEN_INSIGHT_LICENSE_EXECUTEABLE = @"\Common Files\Lorvinia and Drabera\FlexLM\BELROFEN Insight\BELROFEN Insight - License Updater.exe";
        private const string BELROFEN_INSIGHT_UPDATER_EXECUTEABLE = @"\Common Files\Lorvinia and Drabera\FlexLM\BELROFEN Insight\BELROFEN Insight - Application Updater.exe";

        public ConcreteApplicationFactory(Core.Services.ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// Shared by all three launch methods: it joins the argument array into one command-line
        /// string through the Core extension and asks the shell to start the program with a hidden
        /// window.
        /// </summary>
        private System.Diagnostics.ProcessStartInfo CreateProcessInfo(string processPath, string[] arguments)
        {
            return new System.Diagnostics.ProcessStartInfo(processPath)
            {
                Arguments = arguments.ConvertStringArrayToString(),
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden,
                CreateNoWindow = false,
                UseShellExecute = true // requires for hiding window
            };
        }

        public void CreateApplicationUpdater(string[] args)
        {
            var applicationUpdaterPath = System.Environment.ExpandEnvironmentVariables(ENVIRONMENT_VARIABLE_NAME_PROGRAMFILES_x86) + BELROFEN_INSIGHT_UPDATER_EXECUTEABLE;

            _logger.Log("Starting application updater. Path to executeable: " + applicationUpdaterPath);

            if (!System.IO.File.Exists(applicationUpdaterPath))
            {
                return;
            }

            // The using block only releases the returned Process object; the launcher does not
            // wait for the child to exit, and the one-second sleep staggers it from the next
            // launch.
            using (System.Diagnostics.Process.Start(CreateProcessInfo(applicationUpdaterPath, args)))
            { }

            System.Threading.Thread.Sleep(1000);
        }

        public void CreateLicenseUpdater(string[] args)
        {
            if (args == null)
                return;

            if (args.Length == 0)
                return;
         
            var licenseUpdaterPath = System.Environment.ExpandEnvironmentVariables(ENVIRONMENT_VARIABLE_NAME_PROGRAMFILES_x86) + BELROFEN_INSIGHT_LICENSE_EXECUTEABLE;

            _logger.Log("Starting license updater. Path to executeable: " + licenseUpdaterPath);

            if (!System.IO.File.Exists(licenseUpdaterPath))
            {
                return;
            }

            // Only the first argument is forwarded, with every slash turned into a hyphen, so
            // '/Online' becomes '-Online'.
            var argument = args[0];
            var overwriteArgs = new string[] {
                argument.Replace("/", "-")
            };

            using (System.Diagnostics.Process.Start(CreateProcessInfo(licenseUpdaterPath, overwriteArgs)))
            { }

            System.Threading.Thread.Sleep(1000);
        }

        /// <summary>
        /// Follows the same steps as CreateApplicationUpdater but passes the arguments to the news
        /// executable unchanged.
        /// </summary>
        public void CreateNews(string[] args)
        {
            var newsPath = System.Environment.ExpandEnvironmentVariables(ENVIRONMENT_VARIABLE_NAME_PROGRAMFILES_x86) + BELROFEN_INSIGHT_NEWS_EXECUTEABLE;

            _logger.Log("Starting news. Path to executeable: " + newsPath);

            if (!System.IO.File.Exists(newsPath))
            {
                return;
            }

            using (System.Diagnostics.Process.Start(CreateProcessInfo(newsPath, args)))
            { }

            System.Threading.Thread.Sleep(1000);
        }
    }
}
