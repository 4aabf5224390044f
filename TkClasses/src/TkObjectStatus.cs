/*
 * Holds per-object status flags: whether the object is on, deleted, or marked to be deleted;
 * whether it needs regeneration; the ID of the object it is a boolean part of; and the ID of the
 * macro it belongs to. Except for Componente and IsBooleanPart, the members are internal, so only
 * code in the same assembly reads or changes them.
 */
using System;

namespace TkClasses
{
    //classe de status do TKobjeto
    public class TkObjectStatus
    {
        private Boolean ligado = true;
        private Boolean deleted = false;
        /// <summary>
        /// New objects start flagged as needing regeneration.
        /// </summary>
        private Boolean regenNecessario = true;
        /// <summary>
        /// An ID greater than 0 means the object is a boolean part of that object (see
        /// IsBooleanPart); 0 means none.
        /// </summary>
        private int father = 0;
        /// <summary>
        /// Holds 0 when the object belongs to no macro. TkMacro.Remove resets it to 0, and
        /// WhichMacroContainsTkObj and GetListMacrosSelecionadas look the macro up by this ID.
        /// </summary>
        private int componente = 0;   //Indica se o fixador faz parte de alguma macro                     
        private Boolean mustBeDeleted = false;//indica se o objeto está marcado para ser excluido

        /// <summary>
        /// The constructor is internal, so only code in the same assembly can create a status
        /// object.
        /// </summary>
        internal TkObjectStatus()        
        {
           
        }        


        internal Boolean Ligado
        {
            get
            {
                return ligado;
            }

            set
            {
                this.ligado = value;
            }
        }

        internal Boolean Deleted
        {
            get
            {
                return deleted;
            }

            set
            {
                this.deleted = value;
            }
        }

        internal Boolean RegenNecessario
        {
            get
            {
                return regenNecessario;
            }

            set
            {
                this.regenNecessario = value;
            }
        }

        internal int Father
        {
            get
            {
                return father;
            }

            set
            {
                father = value;
            }
        }

        public int Componente
        {
            get
            {
                return this.componente;
            }

            set
            {
                this.componente = value;
            }
        }

        internal bool MustBeDeleted
        {
            get
            {
                return mustBeDeleted;
            }

            set
            {
                mustBeDeleted = value;
            }
        }

        public bool IsBooleanPart
        {
            get
            {
                return father > 0;
            }
        }


    }
}
