/*
 * Passes environment-variable reads, writes and removals straight to System.Environment, with one
 * method per scope: process, user or machine. Single-variable getters return null when the
 * variable is not set. The plural getters return every variable of a scope as one string built by
 * HashtableToString. Clear methods set the value to null, which removes the variable. User and
 * machine changes are stored by the system and may need the matching rights, while process changes
 * last only as long as this process.
 */
using System;
using System.Collections;
using BrasaTec.Common.Extension;

namespace BrasaTec.Common.Machine
{
    // Wrapper per gli aspetti statici della classe Environment.

    // Classe Environment:
    // http://msdn.microsoft.com/en-us/library/system.environment_members.aspx

    // Per motivi denominati "user safety", le Environment Variable non possono essere gestite
    // per la versione COM-VISIBLE: http://msdn.microsoft.com/en-us/library/ms182162.aspx

    public class DNEnvironment
    {
        public string ExpandEnvironmentVariables(string name)
        {
            // Replaces each %NAME% with its value; a name that is not set stays as written, so
            // "%NOSUCH%" comes back unchanged.
            return Environment.ExpandEnvironmentVariables(name);
        }

        public string GetEnvironmentVariable(string variable)
        {
            // Without a target this reads the process block, which at start-up holds the values
            // the process inherited.
            return Environment.GetEnvironmentVariable(variable);
        }

        public string GetEnvironmentVariableMachine(string variable)
        {
            return Environment.GetEnvironmentVariable(variable, EnvironmentVariableTarget.Machine);
        }

        public string GetEnvironmentVariableProcess(string variable)
        {
            return Environment.GetEnvironmentVariable(variable, EnvironmentVariableTarget.Process);
        }

        public string GetEnvironmentVariables()
        {
            var hash = (Hashtable)Environment.GetEnvironmentVariables();
            return hash.HashtableToString();
        }

        public string GetEnvironmentVariablesMachine()
        {
            var hash = (Hashtable)Environment.GetEnvironmentVariables(EnvironmentVariableTarget.Machine);
            return hash.HashtableToString();
        }

        public string GetEnvironmentVariablesProcess()
        {
            var hash = (Hashtable)Environment.GetEnvironmentVariables(EnvironmentVariableTarget.Process);
            return hash.HashtableToString();
        }

        public string GetEnvironmentVariablesUser()
        {
            var hash = (Hashtable)Environment.GetEnvironmentVariables(EnvironmentVariableTarget.User);
            return hash.HashtableToString();
        }

        public string GetEnvironmentVariableUser(string variable)
        {
            return Environment.GetEnvironmentVariable(variable, EnvironmentVariableTarget.User);
        }

        /// <summary>
        /// Writing at machine or user scope does not change this process's own copy, so
        /// GetEnvironmentVariable without a target keeps returning the old value until the process
        /// restarts.
        /// </summary>
        public void SetEnvironmentVariableMachine(string variable, string value)
        {
            Environment.SetEnvironmentVariable(variable, value, EnvironmentVariableTarget.Machine);
        }

        public void SetEnvironmentVariableProcess(string variable, string value)
        {
            Environment.SetEnvironmentVariable(variable, value, EnvironmentVariableTarget.Process);
        }

        public void SetEnvironmentVariableUser(string variable, string value)
        {
            Environment.SetEnvironmentVariable(variable, value, EnvironmentVariableTarget.User);
        }

        public void ClearEnvironmentVariableMachine(string variable)
        {
            Environment.SetEnvironmentVariable(variable, null, EnvironmentVariableTarget.Machine);
        }

        public void ClearEnvironmentVariableUser(string variable)
        {
            Environment.SetEnvironmentVariable(variable, null, EnvironmentVariableTarget.User);
        }

        public void ClearEnvironmentVariableProcess(string variable)
        {
            Environment.SetEnvironmentVariable(variable, null, EnvironmentVariableTarget.Process);
        }
    }
}
