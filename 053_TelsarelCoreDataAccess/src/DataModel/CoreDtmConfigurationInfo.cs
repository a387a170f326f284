/*
 * Groups an identity element with lists of bus categories and type configurations, all read from
 * one DtmConfigurationInfo XML element.
 */
using System;
using System.Collections.Generic;

namespace Telsarel.Core.DataAccess.DataModel
{
  [Serializable]
  [System.Xml.Serialization.XmlRoot("DtmConfigurationInfo")]
  public class CoreDtmConfigurationInfo
  {
    [System.Xml.Serialization.XmlElement("IdentityInfo")]
    public CoreIdentityInfo CoreIdentityInfo { get; set; }

    /// <summary>
    /// No constructor creates these lists, so they stay null when their XML elements are absent;
    /// callers must check for null before use.
    /// </summary>
    [System.Xml.Serialization.XmlArray("BusCategories")]
    [System.Xml.Serialization.XmlArrayItem("BusCategory")]
    public List<CoreBusCategory> CoreBusCategories { get; set; }

    [System.Xml.Serialization.XmlArray("TypeConfigurations")]
    [System.Xml.Serialization.XmlArrayItem("TypeConfiguration")]
    public List<CoreTypeConfiguration> CoreTypeConfigurations { get; set; }
  }
}
