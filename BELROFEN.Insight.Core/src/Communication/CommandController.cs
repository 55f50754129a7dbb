/*
 * Turns a command-line argument array into an InputArgumentModel. IsInputArgumentsValid runs
 * ConvertArgumentsToModel and stores the result in the field behind the InputArgumentModel
 * property. That property stays null until a validation call succeeds, and returns to null
 * whenever one fails.
 */
namespace BELROFEN.Insight.Core.Communication
{
  #region Using Directives

  using System;
  using System.Linq;

  using BELROFEN.Insight.Models;

  #endregion

  public class CommandController : ICommandController
  {
    #region Methods

    public bool IsInputArgumentsValid(string[] inputArguments)
    {
      if (inputArguments == null)
      {
        // A null array escapes as an exception instead of yielding false.
        throw new System.NullReferenceException(nameof(inputArguments));
      }

      bool r;

      try
      {
        this._inputArgumentModel = this.ConvertArgumentsToModel(inputArguments);

        r = true;
      }
      catch (Exception)
      {
        r = false;

        this._inputArgumentModel = null;
      }

      return r;
    }

    public InputArgumentModel ConvertArgumentsToModel(string[] arguments)
    {
      var r = new InputArgumentModel();

      // The first token containing the marker anywhere wins. With no application token, ToString
      // on null throws, so IsInputArgumentsValid returns false.
      r.Application = arguments.Where(x => x.Contains("/"
                                                      + Common.DefinitionsTable.ApplicationArgument)).FirstOrDefault().ToString();

      var testEnvironment_arg = arguments.Where(x => x.Contains("/"
                                                                + Common.DefinitionsTable.TestEnvironmentArgument)).FirstOrDefault();

      if (string.IsNullOrEmpty(testEnvironment_arg))
      {
        r.TestEnvironment = false;
      }
      else
      {
        // true.ToString() lowered is "true", so any token text containing "true" in any case sets
        // the flag, e.g. one ending ":True".
        r.TestEnvironment = (testEnvironment_arg.ToLowerInvariant().Contains(true.ToString().ToLowerInvariant()) ? true : false);
      }

      var forceUpdate_arg = arguments.Where(x => x.Contains("/"
                                                            + Common.DefinitionsTable.ForceArgument)).FirstOrDefault();

      if (string.IsNullOrEmpty(forceUpdate_arg))
      {
        r.ForceUpdate = false;
      }
      else
      {
        r.ForceUpdate = (forceUpdate_arg.ToLowerInvariant().Contains(Common.DefinitionsTable.TrueArgument.ToLowerInvariant()) ? true : false);
      }

      // Strips the "/name:" prefix so only the value remains; a token written without the colon
      // keeps its full text.
      r.Application = r.Application.Replace("/" + Common.DefinitionsTable.ApplicationArgument + ":", string.Empty);

      return r;
    }

    #endregion

    #region  properties

    private InputArgumentModel _inputArgumentModel;

    public InputArgumentModel InputArgumentModel
    {
      get
      {
        return this._inputArgumentModel;
      }
      private set
      {
        this._inputArgumentModel = value;
      }
    }

    #endregion
  }
}
