/*
 * Kinds of OnUserEvent notice; RemovedFromSession is the only one.
 */
namespace Calviren.Platform
{
	public enum UserEventType
	{
		RemovedFromSession
	}
}
