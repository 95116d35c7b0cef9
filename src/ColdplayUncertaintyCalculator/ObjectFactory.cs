/*
 * Builds the application's object graph and hands two of the results to the given form. One
 * ParameterInstances object backs both the getters used by the sweep manager and the access object
 * shared by the S2P, gain and noise figure file objects, so all of them work on the same
 * parameters.
 */
namespace ColdplayUncertaintyCalculator
{
    using FileOperations;
    using Parameters;
    using Presenters;
    using SweepController;

    internal class ObjectFactory
    {
        public ObjectFactory(MainForm mainForm)
        {
            GraphPresenter.IGraphPresenter graphPresenter = new GraphPresenter.GraphPresenter();
            ParameterInstances parameterInstances = new ParameterInstances();
            ParameterGetters parameterGetters = new ParameterGetters(parameterInstances);
            SweepControllerManager sweepManager = new SweepControllerManager(parameterGetters, graphPresenter);
            ParameterAccess parameterAccessObject = new ParameterAccess(parameterInstances);
            S2PFile s2Pfile = new S2PFile(parameterAccessObject);
            GainTXTFile gtFile = new GainTXTFile(parameterAccessObject);
            NFFile nfFile = new NFFile(parameterAccessObject);
            UserActionPresenter userActionPresenter = new UserActionPresenter(sweepManager, graphPresenter, parameterInstances, s2Pfile, gtFile, nfFile);
            // The form keeps only the parameter access object and the user action presenter; the
            // other objects are reachable only through these two.
            mainForm.parameterAccessObj = parameterAccessObject;
            mainForm.userActionPresenterObj = userActionPresenter;
        }
    }
}
