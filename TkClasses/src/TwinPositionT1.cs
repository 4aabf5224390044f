/*
 * Works out where the two members of a twin bar go when the members are angle sections.
 * CalcPosition creates an instance and runs DoCalcPosition, which returns two TkPosition values
 * and, for each member, a flag telling whether it is inverted. It first derives offsets across the
 * plane and along the depth from the twin's own position, the angle's flange corrections and the
 * gap Distancia. The twin's rotation then sets each member's rotation, plane and depth, and
 * vertical bars are placed differently. A twin that is not an angle gets a message and the default
 * outputs.
 */
using System.Text;

namespace TkClasses
{
    class TwinPositionT1 : TwinPosition
    {
        /// <summary>
        /// Private; callers use CalcPosition.
        /// </summary>
        private TwinPositionT1(TkBarraTwin twin) : base(twin) { }

        public static void CalcPosition(TkBarraTwin twin, out TkPosition position1, out TkPosition position2, out bool Inverte1, out bool Inverte2)
        {
            TwinPositionT1 tp = new TwinPositionT1(twin);
            tp.DoCalcPosition(out position1, out position2, out Inverte1, out Inverte2);
        }

        private void DoCalcPosition( out TkPosition position1, out TkPosition position2, out bool Inverte1, out bool Inverte2 )
        {
            // The outputs start as new positions and false flags, which is what the caller gets
            // when the twin is not an angle or its rotation is none of the four handled.
            position1 = new TkPosition();
            position2 = new TkPosition();
            Inverte1 = false;
            Inverte2 = false;
            double correcaoAbaVertical;
            double correcaoAbaHorizontal;
            // IsCantoneira also returns the vertical and horizontal flange corrections used below.
            if( this.twin.IsCantoneira(out correcaoAbaVertical, out correcaoAbaHorizontal)  )
            {
                // Right adds the horizontal correction and half the gap, and Left negates the
                // whole sum. With DeslocPlane = 10, a correction of 5 and Distancia = 8, Right
                // gives 19, Left gives -19 and Middle keeps 10.
                double deslocPlano = 0;
                switch (this.twin.Position.Plano)
                {
                    case TkPosition.eTkVigaPlane.Middle:
                        deslocPlano = this.twin.Position.DeslocPlane;
                        break;
                    case TkPosition.eTkVigaPlane.Right:
                        deslocPlano = this.twin.Position.DeslocPlane + correcaoAbaHorizontal + twin.Distancia / 2;
                        break;
                    case TkPosition.eTkVigaPlane.Left:
                        deslocPlano = -1 * this.twin.Position.DeslocPlane - correcaoAbaHorizontal - twin.Distancia / 2;
                        break;
                }
                // For Front and Behind, Top or Back rotations use the vertical correction and the
                // other rotations use the horizontal one; Behind negates the sum.
                double deslocDepth = 0;
                switch (this.twin.Position.Depth)
                {
                    case TkPosition.eTkVigaDepth.Middle:
                        deslocDepth = this.twin.Position.DeslocDepth;
                        break;
                    case TkPosition.eTkVigaDepth.Front:
                        if (this.twin.Position.Rotacao == TkPosition.eTkRotation.Top || this.twin.Position.Rotacao == TkPosition.eTkRotation.Back)
                            deslocDepth = this.twin.Position.DeslocDepth + correcaoAbaVertical + twin.Distancia / 2;
                        else
                            deslocDepth = this.twin.Position.DeslocDepth + correcaoAbaHorizontal + twin.Distancia / 2;
                        break;
                    case TkPosition.eTkVigaDepth.Behind:
                        if (this.twin.Position.Rotacao == TkPosition.eTkRotation.Top || this.twin.Position.Rotacao == TkPosition.eTkRotation.Back)
                            deslocDepth = -1 * this.twin.Position.DeslocDepth - correcaoAbaVertical - twin.Distancia / 2;
                        else
                            deslocDepth = -1 * this.twin.Position.DeslocDepth - correcaoAbaHorizontal - twin.Distancia / 2;
                        break;
                }

                // deslocPlano feeds only the Top and Back cases and deslocDepth only Front and
                // Below, and each case sets exactly one inverse flag.
                switch (this.twin.Position.Rotacao)
                {
                    case TkPosition.eTkRotation.Top:
                        position1.SetRotacao(TkPosition.eTkRotation.Top, 0);
                        // Continuing the example, deslocPlano = 19 and Distancia = 8 put the first
                        // member at 23 and the second at -15.
                        position1.SetPlano(TkPosition.eTkVigaPlane.Right, deslocPlano + twin.Distancia/2);
                        position1.SetDepth(this.twin.Position.Depth, this.twin.Position.DeslocDepth);
                        // On a vertical bar, the second member turns Below, sits on the Left and
                        // takes its depth on the opposite side.
                        if (this.twin.Geometry.IsVertical())
                        {
                            position2.SetRotacao(TkPosition.eTkRotation.Below, 0);
                            position2.SetPlano(TkPosition.eTkVigaPlane.Left, -deslocPlano + twin.Distancia / 2);
                            position2.SetDepthOposto(this.twin.Position.Depth, this.twin.Position.DeslocDepth);
                        }
                        else
                        {
                            position2.SetRotacao(TkPosition.eTkRotation.Top, 0);
                            position2.SetPlano(TkPosition.eTkVigaPlane.Right, -deslocPlano + twin.Distancia / 2);
                            position2.SetDepth(this.twin.Position.Depth, this.twin.Position.DeslocDepth);
                        }
                        Inverte2 = true;
                        break;
                    case TkPosition.eTkRotation.Back:
                        // On a vertical bar, the first member stays Top on the Right with its
                        // depth flipped; on any other bar it turns Below on the Left.
                        if (this.twin.Geometry.IsVertical())
                        {
                            position1.SetRotacao(TkPosition.eTkRotation.Top, 0);
                            position1.SetPlano(TkPosition.eTkVigaPlane.Right, deslocPlano + twin.Distancia / 2);
                            position1.SetDepthOposto(this.twin.Position.Depth, this.twin.Position.DeslocDepth);
                        }
                        else
                        {
                            position1.SetRotacao(TkPosition.eTkRotation.Below, 0);
                            position1.SetPlano(TkPosition.eTkVigaPlane.Left, deslocPlano + twin.Distancia / 2);
                            position1.SetDepth(this.twin.Position.Depth, this.twin.Position.DeslocDepth);
                        }
                        position2.SetRotacao(TkPosition.eTkRotation.Below, 0);
                        position2.SetPlano(TkPosition.eTkVigaPlane.Left, -deslocPlano + twin.Distancia / 2);
                        position2.SetDepth(this.twin.Position.Depth, this.twin.Position.DeslocDepth);
                        Inverte1 = true;
                        break;
                    case TkPosition.eTkRotation.Front:
                        // On a vertical bar, the first member turns Back and sits behind; on any
                        // other bar it stays Front, in front, with the plane side swapped.
                        if (this.twin.Geometry.IsVertical())
                        {
                            position1.SetRotacao(TkPosition.eTkRotation.Back, 0);
                            position1.SetPlano(this.twin.Position.Plano, this.twin.Position.DeslocPlane);
                            position1.SetDepth(TkPosition.eTkVigaDepth.Behind, deslocDepth + twin.Distancia / 2);
                        }
                        else
                        {
                            position1.SetRotacao(TkPosition.eTkRotation.Front, 0);
                            position1.SetPlanoOposto(this.twin.Position.Plano, this.twin.Position.DeslocPlane);
                            position1.SetDepth(TkPosition.eTkVigaDepth.Front, deslocDepth + twin.Distancia / 2);
                        }
                        position2.SetRotacao(TkPosition.eTkRotation.Back, 0);
                        position2.SetPlano(this.twin.Position.Plano, this.twin.Position.DeslocPlane);
                        // Both members add half the gap to the depth offset, with opposite signs
                        // on deslocDepth.
                        position2.SetDepth(TkPosition.eTkVigaDepth.Behind, -deslocDepth + twin.Distancia / 2);
                        Inverte1 = true;
                        break;
                    case TkPosition.eTkRotation.Below:
                        position1.SetRotacao(TkPosition.eTkRotation.Front, 0);
                        position1.SetPlano(this.twin.Position.Plano, this.twin.Position.DeslocPlane);
                        position1.SetDepth(TkPosition.eTkVigaDepth.Front, deslocDepth + twin.Distancia / 2);
                        // On a vertical bar, the second member also faces Front; on any other bar
                        // it turns Back, behind, with the plane side swapped.
                        if (this.twin.Geometry.IsVertical())
                        {
                            position2.SetRotacao(TkPosition.eTkRotation.Front, 0);
                            position2.SetPlano(this.twin.Position.Plano, this.twin.Position.DeslocPlane);
                            position2.SetDepth(TkPosition.eTkVigaDepth.Front, -deslocDepth + twin.Distancia / 2);
                        }
                        else
                        {
                            position2.SetRotacao(TkPosition.eTkRotation.Back, 0);
                            position2.SetPlanoOposto(this.twin.Position.Plano, this.twin.Position.DeslocPlane);
                            position2.SetDepth(TkPosition.eTkVigaDepth.Behind, -deslocDepth + twin.Distancia / 2);
                        }
                        Inverte2 = true;
                        break;
                }
            }
            else
                DorviNia.TsShowDialog.Message(TkLanguages.cLanguage.GetString("TwinNoCant",167,"C:\\Users\\jdoe\\Dropbox\\TsProjects 12\\TkClasses12\\TkClasses12\\TwinPositionT1.cs"), null);
        }
    }
}
