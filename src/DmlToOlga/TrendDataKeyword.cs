/*
 * Describes one TRENDDATA request and which kind of reference it carries. The constructors fix
 * that kind and take a private copy of the point's plot variables, except for the global kind,
 * which keeps the array it is given. BuildCommands switches on the kind. Global and node requests
 * always pass GUID true and set VARIABLE with SetKey. Pipe-section, equipment and position
 * requests go through CreateTrendDataTag, which adds the keyword under the tag's parent with
 * SetOutputVariables, and then set their reference key.
 */
using System;
using System.Collections.Generic;
using OLGACustomProperty.Command;
using Dml;
using SPTToolBox;
using UnitConversion;

namespace O4W.DmlToOlga
{
    internal class TrendDataKeyword : ICommandBuilder
    {
        private readonly string _equipmentType;

        private readonly string _positionLabel;

        private readonly string _pipe;

        private readonly int _section;

        private readonly Type_e _type;

        private readonly string _nodeLabel;

        private readonly string[] _variables;

        internal TrendDataKeyword(IPointOfInterest poi, string pipe, int section)
        {
            // Copying into an array means later changes to the point's PlotVariables collection do
            // not alter this request.
            _variables = new string[poi.PlotVariables.Count];
            poi.PlotVariables.CopyTo(_variables, 0);
            _type = Type_e.IsPipeSectRef;
            _pipe = pipe;
            _section = section;
        }

        internal TrendDataKeyword(IPointOfInterest poi, string equipmentType, string equipmentLabel)
        {
            _variables = new string[poi.PlotVariables.Count];
            poi.PlotVariables.CopyTo(_variables, 0);
            _type = Type_e.IsEquipmentRef;
            _equipmentType = equipmentType;
            EquipmentLabel = equipmentLabel;
        }

        internal TrendDataKeyword(IPointOfInterest poi, string positionLabel) : this(poi, positionLabel, Type_e.IsPositionRef)
        {           
        }

        internal string EquipmentLabel { get; set; }

        /// <summary>
        /// Only position and node kinds are accepted; any other kind throws ArgumentException
        /// naming the label.
        /// </summary>
        internal TrendDataKeyword(IPointOfInterest poi, string refLabel, Type_e nodeType)
        {
            _variables = new string[poi.PlotVariables.Count];
            poi.PlotVariables.CopyTo(_variables, 0);
            if (nodeType == Type_e.IsPositionRef)
            {
                _type = Type_e.IsPositionRef;
                _positionLabel = refLabel;
            }
            else if (nodeType == Type_e.IsNodeRef)
            {
                _type = Type_e.IsNodeRef;
                _nodeLabel = refLabel;
            }
            else
                throw new ArgumentException("INTERNAL SOFTWARE ERROR: Use another constructor for the TrendDataKeyword for " + refLabel);
 
        }

        /// <summary>
        /// The array is kept as given, not copied.
        /// </summary>
        public TrendDataKeyword(string[] variables)
        {
            _type = Type_e.IsGlobalVars;
            _variables = variables;
        }

        #region ICommandBuilder Members

        public void BuildCommands(IUnitHandler unitHandler, ITag tag, bool useGuid, Commands cmds)
        {
            switch (_type)
            {
                case Type_e.IsGlobalVars:
                    // Uses the static instance and GUID true whatever the tag or useGuid arguments
                    // are.
                    string keyText = cmds.AddKeyord(Constant.OlgaKeyword.TrendData, true, StaticInstanceId_e.STATIC_INSTANCE);
                    cmds.SetKey(keyText, Constant.OlgaInstance.VARIABLE, _variables);
                    break;
                case Type_e.IsNodeRef:
                    // The node's tag is looked up in the shared dictionary; a node with no entry
                    // makes the indexer throw KeyNotFoundException.
                    String nodeTag = tag.TagDictionary[TagDictionaryKeys.GetNodeKey(_nodeLabel)];
                    string retKeyword = cmds.AddKeyord(Constant.OlgaKeyword.TrendData, true, nodeTag);
                    cmds.SetKey(retKeyword, Constant.OlgaInstance.VARIABLE, _variables);
                    break;
                case Type_e.IsPipeSectRef:
                    String pipeTag = CreateTrendDataTag(tag, useGuid, cmds);
                    cmds.SetKey(pipeTag, Constant.OlgaInstance.PIPE, _pipe);
                    cmds.SetKey(pipeTag, Constant.OlgaInstance.SECTION, (double)_section);
                    break;
                case Type_e.IsEquipmentRef:
                    string equipmentTag = CreateTrendDataTag(tag, useGuid, cmds);
                    // The key name is the equipment type itself, so a valve reference writes VALVE
                    // = equipment label.
                    cmds.SetKey(equipmentTag, _equipmentType, EquipmentLabel);
                    break;
                case Type_e.IsPositionRef:
                    string positionTag = CreateTrendDataTag(tag, useGuid, cmds);
                    cmds.SetKey(positionTag, Constant.OlgaInstance.POSITION, _positionLabel);
                    break;
            }
        }

        private String CreateTrendDataTag(ITag tag, bool useGuid, Commands cmds)
        {
            String key = cmds.AddKeyord(Constant.OlgaKeyword.TrendData, useGuid, tag.ParentTag);

            cmds.SetOutputVariables(key, Constant.OlgaInstance.VARIABLE, _variables);

            return key;
        }

        internal enum Type_e
        {
            IsPipeSectRef,
            IsEquipmentRef,
            IsPositionRef,
            IsNodeRef,
            IsGlobalVars
        }

        #endregion
    }
}
