<?xml version="1.0" encoding="utf-8"?>
<!--
  TextViewWindow: turns the text-view XML (textview/paragraph/sentence, each sentence with eng, jpn,
  time/normal|slower|faster and phrase children, each phrase with eng, jpn and time/phrase) into
  textdata/text, one text per sentence, or per phrase when phrase is 1.
  text: @id (running number), @sentenceno, @mediafile (nearest one given), @role, eng and jpn as
  the english / japanese flags ask, and time.
-->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="xml" encoding="utf-8" indent="no"/>

  <xsl:param name="phrase" select="0"/>
  <xsl:param name="english" select="0"/>
  <xsl:param name="japanese" select="0"/>

  <xsl:template match="/">
    <textdata>
      <xsl:copy-of select="//textview[1]/@*"/>
      <xsl:choose>
        <xsl:when test="$phrase = 1">
          <xsl:apply-templates select="//textview/paragraph/sentence/phrase"/>
        </xsl:when>
        <xsl:otherwise>
          <xsl:apply-templates select="//textview/paragraph/sentence"/>
        </xsl:otherwise>
      </xsl:choose>
    </textdata>
  </xsl:template>

  <xsl:template match="sentence | phrase">
    <xsl:variable name="sentence" select="ancestor-or-self::sentence[1]"/>
    <text>
      <xsl:attribute name="id">
        <xsl:choose>
          <xsl:when test="self::phrase">
            <xsl:number level="any" count="sentence/phrase"/>
          </xsl:when>
          <xsl:otherwise>
            <xsl:number level="any" count="sentence"/>
          </xsl:otherwise>
        </xsl:choose>
      </xsl:attribute>
      <xsl:attribute name="sentenceno">
        <xsl:for-each select="$sentence">
          <xsl:number level="any" count="sentence"/>
        </xsl:for-each>
      </xsl:attribute>
      <xsl:attribute name="mediafile">
        <xsl:value-of select="ancestor-or-self::*[@mediafile][1]/@mediafile"/>
      </xsl:attribute>
      <xsl:if test="$sentence/@role">
        <xsl:attribute name="role">
          <xsl:value-of select="$sentence/@role"/>
        </xsl:attribute>
      </xsl:if>
      <xsl:if test="$english = 1">
        <xsl:copy-of select="eng"/>
      </xsl:if>
      <xsl:if test="$japanese = 1">
        <xsl:copy-of select="jpn"/>
      </xsl:if>
      <xsl:copy-of select="time"/>
    </text>
  </xsl:template>
</xsl:stylesheet>
