/*
 * A free pipe with its own default style key, so it takes its own template while keeping all
 * editing behaviour. CloneLight is overridden so copies stay small pipes.
 */
namespace RefrigerantCircuitDiagramLibrary.Components
{
    using System.Windows;

    public class acFreePipeSmall : acFreePipe
    {
        static acFreePipeSmall()
        {
            DefaultStyleKeyProperty.OverrideMetadata(
              typeof(acFreePipeSmall),
              new FrameworkPropertyMetadata(typeof(acFreePipeSmall)));
        }

        #region ICloneLight

        public override object CloneLight()
        {
            var component = new acFreePipeSmall();
            Copy(component);
            return component;
        }
        #endregion
    }
}
