/*
 * Screens the startup arguments: it logs them, stops the process early when a stored test-state
 * flag is set or validation fails, and otherwise has the command controller convert them into a
 * model.
 */
using System;
using BELROFEN.Insight.Core.Communication;
using BELROFEN.Insight.Core.Environment;
using BELROFEN.Insight.Models;

namespace BELROFEN.Insight.Core.Services
{
    public class ArgumentService : IArgumentService
    {
        #region Fields

        private readonly ICommandController _commandController;
        private readonly ILogger _logger;

        #endregion

        public ArgumentService(ICommandController commandController, ILogger logger)
        {
            _commandController = commandController ?? throw new NullReferenceException(nameof(ICommandController));
            _logger = logger ?? throw new NullReferenceException(nameof(ILogger));
        }

        #region Methods

        /// <inheritdoc />
        public InputArgumentModel CheckArgument(string[] arguments)
        {
            _logger.Log(arguments);
            // When RegistryEditor reports the test state as set, the process exits with code 0
            // before any validation.
            if (RegistryEditor.ReadSoftwareTestStateFromCurrentUser())
            {
                Environment.Environment.ExitApplication();
            }
            if (!_commandController.IsInputArgumentsValid(arguments))
            {
                // Exit code 1 marks invalid input; because the exit never returns, the conversion
                // below only sees validated arguments.
                Environment.Environment.ExitApplication(1);
            }

            return _commandController.ConvertArgumentsToModel(arguments);
        }

        #endregion
    }
}
